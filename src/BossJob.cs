/*
 * Holds one boss job's settings and BossState and moves it between states: each transition sets
 * state and queue visibility, and some also spend lithodes, update the boss structure, raise
 * population or schedule the boss funeral. LoadState reapplies the visible effects of a saved
 * state in one call.
 */
using UnityEngine;

[System.Serializable]
public class BossJob {

    public string name;

    public string introductionText;

    public string eulogy;
    
    public Texture2D icon;

    public int daysLeft;

    public int requiredLithodes;

    public bool showInJobQueue;

    public BossStructure structure;

    public CarController carType;

    public BossState state;

    /// <summary>
    /// Restores effects from a saved state without replaying transitions, so no lithodes are spent
    /// and no population is added; Unlocked and Buried also reschedule the boss funeral.
    /// </summary>
    public void LoadState(BossState state){
        this.state = state;
        if (state == BossState.Accepted || 
            state == BossState.Unlocked ||
            state == BossState.Buried){
            showInJobQueue = true;
        }
        else{
            showInJobQueue = false;
        }
        if (state == BossState.Unlocked ||
            state == BossState.Buried ||
            state == BossState.Complete){
            structure.SetInstantly(true);
        }
        else {
            structure.SetInstantly(false);
        }
        if (state == BossState.Unlocked || state == BossState.Buried){
            FuneralScheduler.ScheduleBossFuneral();
        }
    }

    public bool CanUnlock(){
        return (state == BossState.Accepted &&
            Player.lithodes >= requiredLithodes);
    }

    public void MakeAvailable(){
        state = BossState.Available;
        showInJobQueue = false;
    }

    public void Accept(){
        state = BossState.Accepted;
        showInJobQueue = true;
    }

    public void Unlock(){
        state = BossState.Unlocked;
        showInJobQueue = true;
        // Unlock does not check the balance itself; CanUnlock, which requires Accepted and enough
        // lithodes, is the guard.
        Player.lithodes -= requiredLithodes;
        if (structure){
            structure.SetNiceWithParticles();
        }
        FuneralScheduler.ScheduleBossFuneral();
    }

    public void Burial(){
        state = BossState.Buried;
        JobManager.IncrementPopulation();
        showInJobQueue = true;

    }

    public void Complete(){
        state = BossState.Complete;
        JobManager.NotifyBossComplete();
        showInJobQueue = false;

    }

    public void Fail(){
        state = BossState.Failed;
        showInJobQueue = false;

    }
}
