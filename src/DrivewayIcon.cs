// One slot per visitor kind; Alerts draws its cash overlay on slot 2, so Funeral (the visitor who
// brings the pay) is 2, and its angry overlay on slot 4, so Boss (the demanding boss visitor) is 4.
public enum DrivewayIcon {
	Job,
	Delivery,
	Funeral,
	EndGame,
	Boss
}
