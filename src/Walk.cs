/*
 * Movement tool: it can be used on any grid square, highlights squares white, and leaves every
 * release to Tools, which walks the player there. Its icon shows the tractor once any tool has a
 * tractor upgrade.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Axe")]
public class Walk : Tool {
    public override Texture2D Icon {
        get {
            return (Player.tools && Player.tools.HasAnyTractorUpgrade()) ? tractorModeIcon : subtools[0].icon;
        }
    }

    public override void OnSwitchTo(string subtoolName) {
        if (Tutorials.instance && Tutorials.instance.stage == Tutorials.instance.moveAroundIndex &&
           Tutorials.instance.ShowTutorials()) {
            ScreenspaceIndicatorManager.ClearAllIndicators();
            ScreenspaceIndicatorManager.AddIndicator(GameObject.Find("WalkTarget").transform.position);
        }
        // Tools sets this flag when Walk was already current, so reselecting Walk toggles the
        // player between tractor and person, switching to the tractor only if a tractor upgrade
        // exists.
        if (Player.tools.switchedFromWalk) {
            if (Player.IsTractor()) {
                Player.SwitchToPerson();
            } else if (Player.IsPerson() && Player.tools.HasAnyTractorUpgrade()) {
                Player.SwitchToTractor();
            }
        }
    }
    
    public override void OnSwitchAway() {
    }

    public override bool CanUseOn(Square square) {
        return true;
    }

    public override Color HighlightColor(Square square) {
        if(!square) {
            return Color.red;
        }
        
        return CanUseOn(square) ? Color.white : Color.red;
    }
    
    public override bool MouseUp(Square square) {
        return false;
    }
}
