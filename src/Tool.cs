using UnityEngine;
using System;


[AddComponentMenu("Interface/Tool")]
public abstract class Tool : MonoBehaviour, IStockable, INamed, ITooltipped {
    // these two are the same thing, but named so they play nicely with IStockable
    public string ShortName {
        get {
            return fullName;
        }
    }

    public string FullName {
        get {
            return fullName;
        }
    }

    protected Texture2D[] subtoolIcons;
    protected string[] subtoolNames;

    public Subtool[] subtools;
    public Texture2D tractorModeIcon;    
    protected int subtoolIndex;

    public virtual Texture2D Icon {
        get {
            // In tractor mode the icon ignores the subtool, so tractorModeIcon must be assigned on
            // any tool that can enter tractor mode.
            return tractorMode ? tractorModeIcon : SubtoolIcons[subtoolIndex];
        }
    }

    // Unlocalized Tool name
    public string fullName;

    // The cost (in money) of the tool.
    public int cost;

    public int value;

    public string Description {
        get {
            return fullName;
        }
    }

    public int Cost {
        get {
            return cost;
        }
    }

    public int Owned {
        get {
            // Both checks are needed; a missing stock table or an unstocked tool both read as zero
            // owned.
            if(Stock.stock != null && Stock.stock[this] != null) {
                return Stock.stock[this].owned;
            }
            return 0;
        }
    }

    public int Available {
        get {
            // Same guard as Owned: no stock table or no entry for this tool gives zero available.
            if(Stock.stock != null && Stock.stock[this] != null) {
                return Stock.stock[this].available;
            }
            return 0;
        }
    }

    public int StartAmount {
        get {
            return 0;
        }
    }

    public int Availability {
        get {
            return 10;
        }
    }

    public StockCategory Category {
        get {
            return StockCategory.Tool;
        }
    }

    public int Wealth {
        get {
            return -1;
        }
    }

    public bool startsWith;

    // When set, the selection is taken directly under the player rather than in front.
    public bool selectUnder;

    public bool continuous;

    // most tools are not tractor compatible. Some are.
    // For those tools, this marks that this player is using the tractor version.
    public bool tractorMode;

    public Texture cursor;
    public Texture tractorCursor;

    // How big a region does this tool affect? Most tools should use 1,
    // as is done here. Some may do interesting things at higher numbers.
    public int selectSize = 1;

    public Color selectionColor = Color.blue;

    // Returns how this tool will highlight tiles during a selection, given the
    // tile directly under the cursor.
    // This is called every frame the tool is active, so caching performance
    // might be necessary.
    public virtual Color HighlightColor(Square square) {
        return Color.magenta;
    }

    // Notifies the tool that the mouse has been pressed over a square.
    public virtual void MouseDown(Square square) {
    }
    // Notifies the tool that the mouse has been dragged, since MouseDown() above.
    public virtual void MouseDrag(Square square) {
    }
    // Notifies the tool that the mouse has been released over a square.
    // Returns true if the tool handles movement itself.
    public virtual bool MouseUp(Square square) {
    	return false;
    }

    // Will show the tool selection
    public virtual Square ShowSelection(Vector3 worldPosition) {
        // The world point is converted to a grid cell first, so any point inside a cell selects
        // that same square.
        IntVector2 gridposition = Grid.WorldToGridPosition(worldPosition);
        Square square = Grid.GetSquare(gridposition);
        
        // can't select what isn't there
        if(!square) {
            return null;
        }
        
        // Using special items overrides the tool's normal selection behaviour.
        Color colour = square.Special ? Color.yellow : HighlightColor(square);
        GridSelection.ShowSelection(GridSelection.Layer.Tool,
                    new Rect(square.location.x,
                             square.location.y, 1, 1), colour);
        
        // A special square only gets the special cursor while tools are allowed; otherwise it
        // falls through to the normal checks.
        if(square.Special && InterfaceStates.AllowedAction(InterfaceAction.TOOLS)) {
            CursorManager.UseSpecial();
        } else if(CanUseOn(square)) {
            // Tractor mode falls back to the normal cursor when no tractorCursor is assigned.
            CursorManager.UseThis(tractorMode && tractorCursor ? tractorCursor : cursor);
        } else {
            CursorManager.UseDefault();
        }
        return square;
    }
    
    public virtual bool CanUseOn(Square selection) {
        return true;
    }

    // Selection rect based on the current player position and direction.
    public virtual Rect GetSelection() {        
        // With no player or move controller the selection is an empty rect at the origin.
        if(!Player.transform || ! Player.moveController)
            return new Rect(0, 0, 0, 0);
        
        Vector3 playerPos = Player.transform.position;
        Vector3 playerDir = Player.moveController.Direction;
        if(!selectUnder && Player.tools != null) {
            playerPos += playerDir * Player.tools.selectionDistance;
        }
        
        // Adding half a unit before the int casts below turns truncation into rounding to the
        // nearest cell, e.g. x = 2.6 gives (int)3.1 = 3.
        Vector3 square =  playerPos + new Vector3(0.5f, 0.0f, 0.5f);
                
        // small additions to ensure rounding up near boundaries where it would otherwise round down.
        if(playerDir == Vector3.right) {
            return new Rect((int)(square.x), (int)(square.z), selectSize, 1);
        } else if(playerDir == -Vector3.right) {
            // Facing left, the strip is shifted back so it still ends at the player's side; with
            // selectSize 3 and x = 5 it covers 3 to 5.
            return new Rect((int)(square.x) - (selectSize - 1),
                            (int)(square.z), selectSize, 1);
        } else if(playerDir == Vector3.forward) {
            return new Rect((int)(square.x), (int)(square.z), 1, selectSize);
        } else { // looking towards
            // Any direction other than right, left or forward is treated as facing back, and the
            // strip extends towards negative z.
            return new Rect((int)(square.x), (int)(square.z) - (selectSize - 1), 1, selectSize);
        }
    }

    public virtual void OnSwitchTo(string subtoolName) {
    }    
    
    public virtual void OnSwitchAway() {
    }
    
    public int SubtoolIndex {
        get {
            return subtoolIndex;
        }
    }

    public virtual int SubtoolCount {
        get {
            return subtools.Length;
        }
    }
    
    // Texture2D[]
    public virtual Texture2D[] SubtoolIcons {
        get {
            // Built once from subtools and cached, so later changes to subtools are not reflected
            // here.
            if(subtoolIcons == null) {
                subtoolIcons = new Texture2D[subtools.Length];
                for(int i = 0; i < subtools.Length; i++) {
                    subtoolIcons[i] = subtools[i].icon;
                }
            }
            return subtoolIcons;
        }
    }
    
    // string[]
    public virtual string[] SubtoolNames {
        get {
            // Cached on first use like SubtoolIcons.
            if(subtoolNames == null) {
                subtoolNames = new string[subtools.Length];
                for(int i = 0; i < subtools.Length; i++) {
                    subtoolNames[i] = subtools[i].name;
                }
            }
            return subtoolNames;
        }
    }
    
    public void Tooltip() {
        GUILayout.Label(Localization.Translate(fullName));
    }

    public Vector2 TooltipSize() {
        return new Vector2(250, 200);
    }

    public int Order {
        get {
            return 1;
        }
    }

    public Color TipColor {
        get {
            return Color.white;
        }
    }

    public void Buy() {
    }
}

[Serializable]
public class Subtool {
    public Texture2D icon;
    public string name;
}
