/*
 * Holds the option-menu strings, editable in the inspector, behind one instance that persists
 * across scenes and is reached through I.
 */
using UnityEngine;

[AddComponentMenu("Localization/OptionsStrings")]
public class OptionsStrings : MonoBehaviour {
	
	public static OptionsStrings I {get{return i;}}
	static OptionsStrings i;
	
	public string resolutionSwitchWarningString = "If your monitor does not support a selected resolution, it will switch back after 15 seconds.";
	public string qualityString = "Quality";
	public string fullscreenString = "Fullscreen";
	public string graphicsString = "Graphics";
	public string musicString = "Music";
	public string muteString = "Mute";
	public string volumeString = "Volume";
	public string resolutionString = "Resolution";
	public string yesString = "Yes";
	public string noString = "No";
	public string useSelectedResolutionString = "Use selected resolution?";
	/// <summary>
	/// Used when the count is one, with {0} as the seconds left; 1 gives "Setting will revert in 1
	/// second".
	/// </summary>
	public string revertString = "Setting will revert in {0} second";//because one doesn't need to be pluralized...
	public string revertStringPlural = "Setting will revert in {0} seconds";
	public string[] qualityStrings = {"Good", "Better", "Best"};
	
	/// <summary>
	/// The first instance survives scene loads and becomes I. Any later one destroys its whole game
	/// object, so its strings never replace the first set.
	/// </summary>
	protected void Awake() {
		if (i) {
			Destroy(gameObject);
		}
		else {
			DontDestroyOnLoad(this);
			i = this;
		}
	}
}
