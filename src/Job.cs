/*
 * Tracks one funeral job through its JobState lifecycle, and scores and reports on the grave
 * assigned to it. Accept registers the job with JobManager, Assign attaches a grave and schedules
 * the funeral, FuneralArrival scores the grave and decides whether the funeral proceeds, Burial
 * rescores and covers the grave, and Finish closes the job; Accept, Burial and Finish log an error
 * and change nothing when called from the wrong state. CreateReport turns the grave's surroundings
 * into ReportEntry lines and a tip, which DisplayReport draws with the payment. SaveToXml and
 * LoadFromXml share attribute and element names and relink the grave by its first square's
 * location.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class Job {

    public string name;

    public int daysLeft;

    /// <summary>
    /// Null until Assign or a load sets it; scoring, reporting and saving check it for null before
    /// use.
    /// </summary>
    public Grave grave;

    /// <summary>
    /// Index into JobManager.instance.jobTypeDef, which supplies the lowerPrice and upperPrice
    /// bounds used for scoring, tips and payment.
    /// </summary>
    public int type;

    /// <summary>
    /// Item types the family wants near the grave and ones they object to; CreateReport counts
    /// matching items around the grave, and a tip needs every liked type present and no disliked
    /// item.
    /// </summary>
    public SquareItemType[] likes;
    public SquareItemType[] dislikes;

    /// <summary>
    /// Read by CreateReport: when true it adds a negative Zombies entry and rules out the tip.
    /// </summary>
    public bool sawZombie;

    /// <summary>
    /// Set by FuneralArrival when a grave exists: whether the grave's score reached the type's
    /// lowerPrice.
    /// </summary>
    public bool valuableEnough;

    /// <summary>
    /// Set by FuneralArrival when a grave exists: whether Funeral.ValidSquares found at least one
    /// square from the spawn location.
    /// </summary>
    public bool reachable;

    public JobState state;

    /// <summary>
    /// Grave score taken at arrival and replaced at burial; ClampFuneralScore caps it at upperPrice
    /// for payment.
    /// </summary>
    public int scoreAtFuneral;
    
    public List<ReportEntry> report = null;

    /// <summary>
    /// Perfect-grave bonus set by CreateReport and added on top of the clamped score in the payment
    /// line.
    /// </summary>
    public int tip;
    // GUI Code
    Vector2 scrollPosition = new Vector2();


    /// <summary>
    /// English sentences passed to Localization.Translate before display; the {0} slots take a
    /// translated item name or a cash amount.
    /// </summary>
    string notPayingString = "We're not paying for this funeral.";
    string thankYouString = "Thank you for burying our loved one.";
    string magicLikeString = "The {0} near our grave is wonderful!";
    string wouldHavePaidString = "(We would have paid {0}, but it's more than we can afford.)";
    string willPayString = "We will pay you:";

    string thanksItemString = "Thanks for giving us the {0} that we asked for.";
    string unhappyString = "The {0} around the grave made us unhappy.";
    
    public Job(){
        state = JobState.New;
    }

    public JobTypeDef GetTypeDef(){
        return JobManager.instance.jobTypeDef[type];
    }

    /// <summary>
    /// Only a New job can be accepted; once accepted it is handed to JobManager.AddJob.
    /// </summary>
    public void Accept(){
        if (state != JobState.New){
            Debug.LogError("Job tried to change from state " + 
                state + " to " + JobState.Accepted + ".");
            return;
        }
        state = JobState.Accepted;
        JobManager.AddJob(this);

    }

    /// <summary>
    /// The state only advances from Accepted, but the grave is attached and a funeral scheduled
    /// from any state, so calling again with another grave also schedules again.
    /// </summary>
    public void Assign(Grave grave){
        if (state == JobState.Accepted){
            state = JobState.Assigned;
        }

        this.grave = grave;
        FuneralScheduler.ScheduleFuneral(this);


    }

    /// <summary>
    /// Scores the grave when the funeral party arrives and returns whether the funeral can go
    /// ahead: true only if the grave exists, is not finished, can be reached from spawnLocation and
    /// scores at least lowerPrice. Example: lowerPrice 100 and a score of 120 make valuableEnough
    /// true. With no grave the score becomes 0, reachable and valuableEnough keep their earlier
    /// values, and the result is false.
    /// </summary>
    public bool FuneralArrival(IntVector2 spawnLocation){
        // Accepted also moves straight to FuneralStart, so a job that reaches its funeral without
        // passing through Assigned can still be buried.
        if (state == JobState.Assigned ||
            state == JobState.Accepted){
            state = JobState.FuneralStart;
        }
        if (grave != null){ 
            reachable = Funeral.ValidSquares(grave, 
                spawnLocation).Count > 0;
            scoreAtFuneral = Value.ScoreGrave(grave, this);
            valuableEnough = scoreAtFuneral >= JobManager.instance.jobTypeDef[type].lowerPrice;
        }
        else {
            scoreAtFuneral = 0;
        }
        if (reachable && valuableEnough && 
            grave != null && !grave.finished){ //Possible innacessible grave
            return true;
        }
        else {
            return false;
        }
    }

    /// <summary>
    /// Scores the grave again so scoreAtFuneral reflects the grave at the moment of burial, then
    /// covers it and raises the population; only legal from FuneralStart.
    /// </summary>
    public void Burial(){
        if (state != JobState.FuneralStart){
            Debug.LogError("Job tried to change from state " + 
                state + " to " + JobState.Buried + ".");
            return;
        }
        state = JobState.Buried;
        if (grave != null){
            scoreAtFuneral = Value.ScoreGrave(grave, this);
            grave.CoverGrave();
        }
        JobManager.IncrementPopulation();
    }

    /// <summary>
    /// Accepts FuneralStart as well as Buried, so a funeral that ends without a burial can still be
    /// closed.
    /// </summary>
    public void Finish(){
        if (state != JobState.Buried &&
            state != JobState.FuneralStart){
            Debug.LogError("Job tried to change from state " + 
                state + " to " + JobState.Finished + ".");
            return;
        }
        state = JobState.Finished;
    }

    /// <summary>
    /// Payment is the funeral score capped at the type's upperPrice: with upperPrice 400 a score of
    /// 550 returns 400, while a score of 300 returns 300.
    /// </summary>
    public int ClampFuneralScore(){
        return Mathfx.Min(JobManager.instance.jobTypeDef[type].upperPrice,
            scoreAtFuneral);
    }

    /// <summary>
    /// Builds the report and sets tip. A missing grave, a score below lowerPrice or an unreachable
    /// grave each add a single failure entry and stop, checked in that order; otherwise it scans
    /// the squares around the grave, sorts items into magic, liked, disliked and normal, then adds
    /// bonus, penalty and tip entries.
    /// </summary>
    public void CreateReport(){
        report = new List<ReportEntry>();
        if (grave == null){
            report.Add(new ReportEntry(EntryType.NoGrave, 
                JobManager.instance.noGraveReport, 0));
            return;
        }
        if (!valuableEnough){
            report.Add(new ReportEntry(EntryType.NotExpensiveEnough,
                JobManager.instance.tooCheapReport, 0));
            return;
        }
        if (!reachable){
            report.Add(new ReportEntry(EntryType.CantReach,
                JobManager.instance.notReachableReport, 0));
            return;
        }
        // Takes the selection around the grave and flattens it to one array; a null result is
        // reported like a missing grave.
        Rect selection = Grave.GetSurroundingSelection(grave);
        Square[] squares = Grid.FlattenSquareArray(
            GridSelection.GetSquaresFromSelection(selection));

        if (squares == null){
            report.Add(new ReportEntry(EntryType.NoGrave, 
                JobManager.instance.noGraveReport, 0));
            return;
        }
        int connPath = 0; // 1 - Dirt, 2 - Cobble, 0 - unconnected
        // Score of the headstone plus items that are neither magic, liked nor disliked; reported
        // as one NiceThing line.
        int normal = 0;

        // Sum of magic, liked and disliked item scores plus the space and path bonuses; together
        // with normal it is the base for the zombie penalty and the tip check.
        int likeTotal = 0;
        bool unconnectedPath = false;
        // Set when any surrounding square holds a different grave; it removes the space bonus and
        // rules out the tip.
        bool overlap = false;
        // Per-type counts give each liked or disliked type a single report line with num and
        // total, while magic items go into a list and get one line each.
        Dictionary<SquareItemType, int> likeCount = 
            new Dictionary<SquareItemType, int>();
        List<SquareItemType> magic = 
            new List<SquareItemType>();
        Dictionary<SquareItemType, int> dislikeCount = 
            new Dictionary<SquareItemType, int>();

        
        // The headstone is scored here into normal, which is why the loop below skips items of the
        // Headstone category.
        if (grave.headStone != null){
            normal += Value.ScoreItem(grave.headStone.type, this);
        }

        foreach (Square s in squares){
            if (!s){ continue; }
            // Cobble overrides dirt but dirt never overrides cobble, so connPath ends as 2
            // whenever any connected cobble square exists, whatever the scan order. Any other
            // non-None tile, including an unconnected path or a further connected dirt square,
            // sets unconnectedPath, which is only reported when connPath stays 0.
            if (s.tileType == TileType.DirtPath && s.ConnectedPath && connPath == 0){
                connPath = 1;
            }
            else if (s.tileType == TileType.CobblePath && s.ConnectedPath){
                connPath = 2;
            }
            else if (s.tileType != TileType.None){
                unconnectedPath = true;
            }
            if (s.HasGrave && (s.grave != grave)){
                overlap = true;
            }
            if (s.item != null && s.item.type != null &&
                s.item.type.category != StockCategory.Headstone){
                bool like = false;
                bool dislike = false;
                // Linear scans over the family's lists; each stops at the first match.
                for (int i = 0; i < likes.Length; i++){
                    if (s.item.type == likes[i]){
                        like = true;
                        break;
                    }
                }
                for (int i = 0; i < dislikes.Length; i++){
                    if (s.item.type == dislikes[i]){
                        dislike = true;
                        break;
                    }
                }

                // Magic is tested first, then like, then dislike, so a magic item is counted only
                // as magic and an item in both lists only as liked.
                if (s.item.type.magic){
                    likeTotal += Value.ScoreItem(s.item.type, this);
                    magic.Add(s.item.type);
                }
                else if (like){
                    likeTotal += Value.ScoreItem(s.item.type, this);
                    if (!likeCount.ContainsKey(s.item.type)){
                        likeCount.Add(s.item.type, 1);
                    }
                    else {
                        likeCount[s.item.type] += 1;
                    }
                }
                else if (dislike){
                    // Disliked items add their Value.ScoreItem result to likeTotal as liked ones
                    // do; DisplayReport prints their total negated after a minus sign.
                    likeTotal += Value.ScoreItem(s.item.type, this);
                    if (!dislikeCount.ContainsKey(s.item.type)){
                        dislikeCount.Add(s.item.type, 1);
                    }
                    else {
                        dislikeCount[s.item.type] += 1;
                    }
                }
                else { normal += Value.ScoreItem(s.item.type, this); }
            }
        }
        // One MagicItem entry per magic square, each keeping num 1 from the ReportEntry
        // constructor.
        foreach (SquareItemType type in magic){
            if (!type){ continue; }
            report.Add(new ReportEntry(EntryType.MagicItem, type, 
                Value.ScoreItem(type, this)));
        }
        // Example: two squares holding the same liked type worth 30 give one entry with num 2 and
        // total 60.
        foreach (SquareItemType type in likeCount.Keys){
            if (!type){ continue; }
            ReportEntry entry = new ReportEntry(EntryType.LikeSatisfied, 
                type, Value.ScoreItem(type, this));
            entry.num = likeCount[type];
            entry.total = entry.num * entry.value;
            report.Add(entry);
        }
        foreach (SquareItemType type in dislikeCount.Keys){
            if (!type){ continue; }
            ReportEntry entry = new ReportEntry(EntryType.DislikeUnsatisfied, type, Value.ScoreItem(type, this));
            entry.num = dislikeCount[type];
            entry.total = entry.num * entry.value;
            report.Add(entry);
        }
        // The space bonus is only given when no other grave lies in the surrounding selection.
        if (!overlap){
            int spaceBonus = Value.ScoreGraveNearby(overlap, this);
            likeTotal += spaceBonus;
            report.Add(new ReportEntry(EntryType.NiceThing, 
                JobManager.instance.spaceReport, spaceBonus));
        }
        // A connected path earns a bonus by path kind from Value.ScorePathNearby; other path tiles
        // without a connected path only add a zero-value warning line.
        if (connPath > 0){
            int pathBonus = Value.ScorePathNearby(connPath, this);
            likeTotal += pathBonus;
            report.Add(new ReportEntry(EntryType.NiceThing, 
                JobManager.instance.pathReport, pathBonus));

        }
        else if (unconnectedPath){
            report.Add(new ReportEntry(EntryType.But,
                JobManager.instance.unconnectedPathReport, 0));
        }

        // The normal line is added even when normal is 0.
        report.Add(new ReportEntry(EntryType.NiceThing, 
            JobManager.instance.normalReport, normal));

        // The zombie penalty is a share of everything earned so far: normal 200, likeTotal 100 and
        // sawZombiePercentage 0.25 give an entry of -75. It is only a report line and does not
        // change normal or likeTotal.
        if (sawZombie && Difficulty.Get() != null){
            int zombieEntry = -(int)
                ((normal + likeTotal) *
                    Difficulty.Get().sawZombiePercentage);
            report.Add(new ReportEntry(EntryType.Zombies,
                JobManager.instance.zombiesReport, zombieEntry));
        }
        //Tip:
        bool allLikes = likeCount.Keys.Count == likes.Length;
        // allLikes compares the number of distinct liked types found with the number of entries in
        // likes, so each liked type must appear at least once; noDisLike needs no disliked item at
        // all.
        bool noDisLike = dislikeCount.Keys.Count == 0;
        // A tip needs no zombie sighting, a connected path, no overlapping grave, every liked
        // type, no disliked item and normal plus likeTotal above lowerPrice.
        if (!sawZombie && connPath > 0 && !overlap){
            if (allLikes){
                if (noDisLike && normal+likeTotal > GetTypeDef().lowerPrice){
                    // Example: upperPrice 500, normal plus likeTotal 600 and perfectBonus 0.1 give
                    // typeMax 500 and a tip of 50; the tip never falls below 2.
                    int typeMax = Mathfx.Min(JobManager.instance.jobTypeDef[type].upperPrice,
                        likeTotal + normal);
                    tip = Mathfx.Max((int)(typeMax * 
                        Difficulty.Get().perfectBonus),
                        2);
                    report.Add(new ReportEntry(EntryType.NiceThing,
                        JobManager.instance.perfectGraveReport, tip));
                }
            }
        }
    }

    /// <summary>
    /// Draws the report with GUILayout calls, so it runs during a GUI pass and after CreateReport.
    /// A header says whether the family pays, each entry becomes a row of check mark or red X,
    /// icon, text and cash amount, and a footer shows the clamped payment plus any tip.
    /// </summary>
    public void DisplayReport(){
        GUILayout.BeginVertical();
        // The same three conditions that make CreateReport stop early; any of them means no
        // payment.
        if (!valuableEnough || !reachable || grave==null){
            GUILayout.Label(Localization.Translate(notPayingString),
                "centered");
        }
        else {
            // Copies the named skin style and left-aligns it, so the thank-you line differs from
            // the centred refusal.
            GUIStyle style = new GUIStyle("centered");
            style.alignment = TextAnchor.UpperLeft;
            GUILayout.Label(Localization.Translate(thankYouString),
                style);
        }
        
        // Counts entries seen, including those later skipped for having no subject; when it
        // reaches report.Count the row is drawn with GUIStyle.none instead of the lineItem style,
        // so the last entry has no separator.
        int numLines = 0;

        scrollPosition = GUILayout.BeginScrollView(scrollPosition);
        if (report == null){ return; }
        foreach (ReportEntry entry in report){
            if (entry == null){ continue; }
            numLines++;
            if (entry.subject == null){ continue; }
            GUILayout.BeginHorizontal(numLines >= report.Count ? 
                GUIStyle.none : new GUIStyle("lineItem"));
            switch (entry.type){
                // The three failure entries share one layout and differ only in the tutorial tip
                // they show.
                case EntryType.NoGrave:
                    GUILayout.Label(JobManager.instance.redX, 
                        GUILayout.Width(50), GUILayout.Height(50));
                    GUILayout.Label(entry.subject.Icon, "ResizableWell", 
                        GUILayout.Width(50), GUILayout.Height(50));
                    GUILayout.Space(40);
                    GUILayout.Label(
                        Localization.Translate(entry.subject.Description));
                    Tutorials.ShowTip("nograve");
                    break;
                case EntryType.NotExpensiveEnough:
                    GUILayout.Label(JobManager.instance.redX, 
                        GUILayout.Width(50), GUILayout.Height(50));
                    GUILayout.Label(entry.subject.Icon, "ResizableWell", 
                        GUILayout.Width(50), GUILayout.Height(50));
                    GUILayout.Space(40);
                    GUILayout.Label(
                        Localization.Translate(entry.subject.Description));
                    Tutorials.ShowTip("toocheap");
                    break;
                case EntryType.CantReach:
                    GUILayout.Label(JobManager.instance.redX, 
                        GUILayout.Width(50), GUILayout.Height(50));
                    GUILayout.Label(entry.subject.Icon, "ResizableWell", 
                        GUILayout.Width(50), GUILayout.Height(50));
                    GUILayout.Space(40);
                    GUILayout.Label(
                        Localization.Translate(entry.subject.Description));
                    Tutorials.ShowTip("cantreach");
                    break;
                case EntryType.MagicItem:
                    GUILayout.Label(JobManager.instance.checkMark, 
                        GUILayout.Width(50), GUILayout.Height(50));
                    GUILayout.Label(entry.subject.Icon, "ResizableWell", 
                        GUILayout.Width(50), GUILayout.Height(50));
                    GUILayout.Label("x" + entry.num, "BonusMult",
                        GUILayout.Width(40));
                    // German uses a fixed sentence built with article and verb forms from the
                    // Localization helpers instead of the translated English template.
                    if (Localization.Language == Languages.German){
                        string subject = Localization.Translate(entry.subject.FullName);
                        GUILayout.Label(string.Format(
                            "{0} in der Nähe unseres Grabes {1} wunderbar!",
                            Localization.GermanDerNom(subject),
                            Localization.GermanIst(subject)),
                            GUILayout.Width(240));
                    }
                    else {
                        GUILayout.Label(string.Format(
                            Localization.Translate(magicLikeString),
                            Localization.Translate(entry.subject.FullName)),
                            GUILayout.Width(240));
                    }
                    // GUI.color affects every later GUI call, so each case sets it back to white
                    // after drawing its amount.
                    GUI.color = Color.green;
                    GUILayout.Label(Localization.Cash(entry.total), "BonusLarge",
                        GUILayout.Width(125));
                    GUI.color = Color.white;
                    break;
                case EntryType.LikeSatisfied:

                    GUILayout.Label(JobManager.instance.checkMark, 
                        GUILayout.Width(50), GUILayout.Height(50));
                    GUILayout.Label(entry.subject.Icon, "ResizableWell", 
                        GUILayout.Width(50), GUILayout.Height(50));
                    GUILayout.Label("x" + entry.num, "BonusMult",
                        GUILayout.Width(40));
                    if (Localization.Language == Languages.German){
                        string subject = Localization.Translate(entry.subject.FullName);
                        GUILayout.Label(string.Format(
                            "Vielen Dank für {0}, {1} wir uns gewünscht haben.",
                            Localization.GermanDerAkk(subject),
                            Localization.GermanDerAkkNoName(subject)),
                            GUILayout.Width(240));
                    }
                    else {
                        GUILayout.Label(string.Format(
                            Localization.Translate(thanksItemString),
                            Localization.Translate(entry.subject.FullName)),
                            GUILayout.Width(240));
                    }
                    GUI.color = Color.green;
                    GUILayout.Label(Localization.Cash(entry.total), "BonusLarge",
                        GUILayout.Width(125));
                    GUI.color = Color.white;
                    break;
                case EntryType.DislikeUnsatisfied:
                    GUILayout.Label(JobManager.instance.redX, 
                        GUILayout.Width(50), GUILayout.Height(50));
                    GUILayout.Label(entry.subject.Icon, "ResizableWell", 
                        GUILayout.Width(50), GUILayout.Height(50));
                    GUILayout.Label("x" + entry.num, "BonusMult",
                        GUILayout.Width(40));
                    if (Localization.Language == Languages.German){
                        string subject = Localization.Translate(entry.subject.FullName);
                        GUILayout.Label(string.Format(
                            "{0} bei dem Grab {1} etwas unglücklich.",
                            Localization.GermanDerNom(subject),
                            Localization.GermanIst(subject)),
                            GUILayout.Width(240));
                    }
                    else {
                        GUILayout.Label(string.Format(
                            Localization.Translate(unhappyString),
                            Localization.Translate(entry.subject.FullName)),
                            GUILayout.Width(240));
                    }
                    // Penalty totals are drawn negated after a minus and a non-breaking space, so
                    // a total of -40 appears as a minus followed by Cash(40).
                    GUI.color = Color.red;
                    GUILayout.Label("-\u00A0" + Localization.Cash(-1 * entry.total), "BonusLarge",
                        GUILayout.Width(125));
                    GUI.color = Color.white;
                    break;
                case EntryType.Zombies:
                    GUILayout.Label(JobManager.instance.redX, 
                        GUILayout.Width(50), GUILayout.Height(50));
                    GUILayout.Label(entry.subject.Icon, "ResizableWell", 
                        GUILayout.Width(50), GUILayout.Height(50));
                    GUILayout.Space(40);
                    GUILayout.Label(
                        Localization.Translate(entry.subject.Description),
                        GUILayout.Width(240));
                    GUI.color = Color.red;
                    GUILayout.Label("-\u00A0" + Localization.Cash(-1 * entry.total), "BonusLarge",
                        GUILayout.Width(125));
                    GUI.color = Color.white;
                    Tutorials.ShowTip("zombiefuneralgoer");
                    break;
                case EntryType.NiceThing:
                    GUILayout.Label(JobManager.instance.checkMark, 
                        GUILayout.Width(50), GUILayout.Height(50));
                    GUILayout.Label(entry.subject.Icon, "ResizableWell", 
                        GUILayout.Width(50), GUILayout.Height(50));
                    GUILayout.Space(40);
                    GUILayout.Label(
                        Localization.Translate(entry.subject.Description),
                        GUILayout.Width(240));
                    GUI.color = Color.green;
                    GUILayout.Label(Localization.Cash(entry.total), "BonusLarge",
                        GUILayout.Width(125));
                    GUI.color = Color.white;
                    break;
                case EntryType.But:
                    GUILayout.Label(JobManager.instance.redX, 
                        GUILayout.Width(50), GUILayout.Height(50));
                    GUILayout.Label(entry.subject.Icon, "ResizableWell", 
                        GUILayout.Width(50), GUILayout.Height(50));
                    GUILayout.Space(40);
                    GUILayout.Label(
                        Localization.Translate(entry.subject.Description),
                        GUILayout.Width(240));
                    GUI.color = Color.red;
                    GUILayout.Label("-\u00A0" + Localization.Cash(-1 * entry.total), "BonusLarge",
                        GUILayout.Width(125));
                    GUI.color = Color.white;
                    break;
            }
            
            GUILayout.EndHorizontal();
        }
        GUILayout.EndScrollView();
        GraveyardGUI.HorizontalRule();
        // Shown only when the funeral was paid; with a tip it reads clamped score + tip = sum, for
        // example 400 + 50 = 450.
        if (valuableEnough && reachable && grave!=null){
            GUILayout.BeginHorizontal();
                GUILayout.Label(Localization.Translate(willPayString), 
                    "BonusLarge");
                GUILayout.FlexibleSpace();
                if (tip > 0){
                    GUILayout.Label(Localization.Cash(ClampFuneralScore())
                        + " + " + Localization.Cash(tip) + " = " +
                        Localization.Cash(ClampFuneralScore()+ tip),
                        "BonusLarge");
                }
                else {
                    GUILayout.Label(Localization.Cash(ClampFuneralScore()),
                        "BonusLarge");
                }
                GUILayout.Space(10);
            GUILayout.EndHorizontal();
        }
        // When the raw score exceeded upperPrice, notes what would have been paid as score plus
        // tip, for example 600 for a score of 550 and a tip of 50 against a 400 cap.
        if (scoreAtFuneral > JobManager.instance.jobTypeDef[type].upperPrice){
            GUILayout.Label(string.Format(
                Localization.Translate(wouldHavePaidString), 
                    Localization.Cash(scoreAtFuneral + tip)));
        }
		
        GUILayout.EndVertical();
    }



    /// <summary>
    /// Writes one job element whose attribute names must match those LoadFromXml reads, including
    /// the lowercase daysleft; state is written as its enum name for Enum.Parse.
    /// </summary>
    public void SaveToXml(XmlWriter writer){
        if (writer == null) {Debug.Log("Null writer"); return;}
        writer.WriteStartElement("job");
        writer.WriteStartAttribute("name");
        writer.WriteValue(name);
        writer.WriteEndAttribute();
        writer.WriteStartAttribute("type");
        writer.WriteValue(type);
        writer.WriteEndAttribute();
        writer.WriteStartAttribute("daysleft");
        writer.WriteValue(daysLeft);
        writer.WriteEndAttribute();
        writer.WriteStartAttribute("scoreAtFuneral");
        writer.WriteValue(scoreAtFuneral);
        writer.WriteEndAttribute();
        writer.WriteStartAttribute("sawZombie");
        writer.WriteValue(sawZombie);
        writer.WriteEndAttribute();
        writer.WriteStartAttribute("valuableEnough");
        writer.WriteValue(valuableEnough);
        writer.WriteEndAttribute();
        writer.WriteStartAttribute("reachable");
        writer.WriteValue(reachable);
        writer.WriteEndAttribute();
        writer.WriteStartAttribute("state");
        writer.WriteValue(state.ToString());
        writer.WriteEndAttribute();

        // The grave is stored only as the location of its first square, which LoadFromXml uses to
        // find the grave on the grid again.
        if (grave != null && grave.graveSquares != null &&
            grave.graveSquares[0] != null){
            writer.WriteStartElement("grave");
            SaveLoad.SaveLocation(grave.graveSquares[0].location, writer);
            writer.WriteEndElement();
        }
        
        // Likes and dislikes are saved by FullName as empty child elements, skipping entries that
        // test false.
        foreach (SquareItemType like in likes){
            if (!like){ continue;}
            writer.WriteStartElement("like");
            writer.WriteStartAttribute("name");
            writer.WriteValue(like.FullName);
            writer.WriteEndAttribute();
            writer.WriteEndElement();
        }
        foreach (SquareItemType dislike in dislikes){
            if (!dislike){ continue;}
            writer.WriteStartElement("dislike");
            writer.WriteStartAttribute("name");
            writer.WriteValue(dislike.FullName);
            writer.WriteEndAttribute();
            writer.WriteEndElement();
        }

        writer.WriteEndElement();
    }
    /// <summary>
    /// Expects the reader positioned on a job element; reads its attributes, then child elements up
    /// to the matching end element, and rebuilds likes and dislikes as new arrays. int.Parse,
    /// bool.Parse and Enum.Parse throw if an attribute is missing or malformed.
    /// </summary>
    public void LoadFromXml(XmlReader reader){
        if (reader.LocalName == "job"){
            // Read before the attributes, because an empty element has no children or end tag and
            // the child loop must be skipped.
            bool empty = reader.IsEmptyElement;
            name = reader.GetAttribute("name");
            type = int.Parse(reader.GetAttribute("type"));
            daysLeft = int.Parse(reader.GetAttribute("daysleft"));
            scoreAtFuneral = int.Parse(reader.GetAttribute("scoreAtFuneral"));
            sawZombie = bool.Parse(reader.GetAttribute("sawZombie"));
            valuableEnough = bool.Parse(reader.GetAttribute("valuableEnough"));
            reachable = bool.Parse(reader.GetAttribute("reachable"));
            state = (JobState)System.Enum.Parse(typeof(JobState), reader.GetAttribute("state"));

            List<SquareItemType> likeList = new List<SquareItemType>();
            List<SquareItemType> dislikeList = new List<SquareItemType>();
            if (!empty){
                while (reader.Read()){
                    if (reader.LocalName == "job" && reader.NodeType == XmlNodeType.EndElement){
                        break;
                    }
                    // Finds the grave on the grid by its saved corner. Finished jobs are only
                    // reattached; Buried, Assigned and FuneralStart jobs are reattached and
                    // rescheduled; New and Accepted jobs keep the grave reference without either
                    // call.
                    if (reader.LocalName == "grave"){
                        reader.ReadStartElement("grave");
                        IntVector2 graveCorner = SaveLoad.LoadLocation(reader);
                        Square square = Grid.GetSquare(graveCorner);
                        if (square.HasGrave){
                            grave = square.grave;
                            if (state == JobState.Finished)
                                grave.AssignFromLoad(this);
                            else if (state == JobState.Buried ||
                                state == JobState.Assigned ||
                                state == JobState.FuneralStart){
                                grave.AssignFromLoad(this);
                                FuneralScheduler.ScheduleFuneral(this);
                            } 
                        }
                    }
                    else if (reader.LocalName == "like"){
                        likeList.Add(Grid.GetSquareItemTypeFromName(reader.GetAttribute("name")));
                    }
                    else if (reader.LocalName == "dislike"){
                        dislikeList.Add(Grid.GetSquareItemTypeFromName(reader.GetAttribute("name")));
                    }
                    else {
                        // Any other element ends the loop early, so children after it are not
                        // read.
                        Debug.LogError("Unexpected Xml State near job: token " +
                            reader.LocalName);
                        break;
                    }
                }
            }
            // Replaced even for an empty element, leaving empty arrays rather than null.
            likes = likeList.ToArray();
            dislikes = dislikeList.ToArray();
        }
        else {
            Debug.LogError("Unexpected Xml State: token " + reader.LocalName);
            return;
        }
    }
}
