// In the order a boss job goes through; Failed last.
public enum BossState {
	Available,
	Accepted,
	Unlocked,
	Buried,
	Complete,
	Failed
}
