public class BossFuneral : Funeral {
	public static Funeral DoFuneral(CarController car, BossJob job) {
		return null;
	}
}
