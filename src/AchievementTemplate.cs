/// <summary>
/// Mutable id and progress pair, cached per achievement by the manager.
/// </summary>
public class AchievementTemplate {
	
	public string id;
	public float progress;

	public AchievementTemplate() {
	}
}
