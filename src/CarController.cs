/*
 * Drives one car along a CarPath node by node. It moves only after CarQueue clears its obstructed
 * flag, and stops while PauseCarMove reports the player in the way. At its wait node it starts a
 * funeral or boss funeral, or places its NPC, and blocks the path area; Continue restarts it and
 * unblocks the area. Cleanup, registered with TimeManager, reschedules unfinished funerals and
 * removes the car and its NPC.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Car Controller")]
public class CarController: MonoBehaviour, ICleanup
{
	public CarPath carPath;
	public float speed = 2;
	public float turningRate = 2;
	public int curNode;
	public bool wait = true;
	public bool warnPlayer = false;
	public SquareItemType spawningNPC;
	public IntVector2 spawnLocation;
	public Job job;
	public bool bossFuneral;

	public Texture2D icon;
	public AudioClip arrivalSound;
	public float volume;

	/// <summary>
	/// stopped is true while the car is parked; hasStopped makes that stop happen at most once per
	/// car.
	/// </summary>
	private bool stopped = false;
	private bool hasStopped = false;

	public Funeral funeral;
	public PauseCarMove pauseCarMove;

	private CarNPC manWhileOut;

	/// <summary>
	/// Starts true so a new car stays put until CarQueue releases it.
	/// </summary>
	private bool obstructed = true;

	void Start() {
		TimeManager.RegisterCleanup(this);
	}

	void Update()
	{
		if(!stopped && !obstructed && !TimeManager.Paused) {
			if(!carPath) {
				return;
			}

			CarNode target = carPath.path[curNode];
			Vector3 toTarget = target.transform.position - transform.position;
	                Vector3 direction = toTarget.normalized;
	                float distance = toTarget.magnitude;

	                float angle = Vector3.Angle(transform.forward, toTarget);
	                float maxAngle = Time.deltaTime * turningRate;
	                Quaternion desiredRotation = Quaternion.LookRotation(toTarget);
	                // Turns at most turningRate degrees per second: with a rate of 2 and deltaTime
	                // 0.02, 0.04 degrees are allowed, applied by lerping the fraction
	                // maxAngle/angle.
	                if(angle < maxAngle) {
	                        transform.rotation = desiredRotation;
	                } else {
	                        transform.rotation = Quaternion.Lerp(transform.rotation, desiredRotation, maxAngle / angle);
	                }
	                transform.position += direction * speed * Time.deltaTime;

			Vector3 fromTarget = target.transform.position - transform.position;
	                // A node counts as reached within 0.1 units, or once the car has passed it,
	                // seen when the vector to it points against the travel direction.
	                if(distance < 0.1f || Vector3.Dot(fromTarget.normalized, direction) < 0f) {
	                        curNode++;
	                }
			//get off the sidewalk and join traffic
			if(curNode > 0 && !hasStopped && carPath.path[curNode-1].wait && wait) {
				if(arrivalSound) {
					AudioSource.PlayClipAtPoint(arrivalSound, transform.position, volume);
				}

				// The car parks at the node it has just passed, which must have wait set.
				stopped = true;
				hasStopped = true;
				if(pauseCarMove != null)
					pauseCarMove.gameObject.active=false;
				if(collider != null)
					collider.isTrigger = true;
				// A funeral job whose arrival succeeds starts a funeral; otherwise the NPC is
				// placed, as for a car with neither a job nor a boss funeral.
				if(job != null && job.state != JobState.Rejected) {
					if(job.FuneralArrival(spawnLocation)){
						carPath.SwapBlockers(true);
						funeral = Funeral.DoFuneral(this, job);
					}
					else
						SpawnNPC();
				}
				else if(bossFuneral) {
					funeral = BossFuneral.DoFuneral(this, JobManager.CurrentBossJob());
				}
				else
					SpawnNPC();
			}

			// Past the last node the car removes itself, so no later Update indexes beyond the
			// path.
			if(curNode >= carPath.path.Length) {
				TimeManager.DeregisterCleanup(this);
				Destroy(gameObject);
			}
		}
	}

	public void SetObstructed(bool mode) {
		obstructed = mode;
	}

	public void SpawnNPC() {
		if(!spawningNPC) {
			return;
		}
		SquareItem npc = Grid.PlaceItem(spawnLocation, spawningNPC);
		manWhileOut = (CarNPC)npc.GetComponent(typeof(CarNPC));
		manWhileOut.car = this;
		manWhileOut.OnArrival();

		carPath.SwapBlockers(true);
	}

	public void Cleanup() {
		if(job != null && job.state != JobState.Rejected) {
			FuneralScheduler.ScheduleFuneral(job);
		}
		if(bossFuneral) {
			FuneralScheduler.ScheduleBossFuneral();
		}
		if(manWhileOut != null) {
			manWhileOut.Leave();
		}
		Destroy(gameObject);
		TimeManager.DeregisterCleanup(this);

		carPath.SwapBlockers(false);
	}
	public void CleanupForLoad() {
		Cleanup();
	}

	/// <summary>
	/// A car that has not parked yet gets hasStopped set, so it drives past its wait node.
	/// </summary>
	public void ForceLeave() {
		if(stopped) {
			if(manWhileOut != null) {
				manWhileOut.Leave();
			}
			Continue();
		}
		else {
			hasStopped = true;
		}
	}
	public void Continue() {
		// Clearing the job and bossFuneral keeps Cleanup from rescheduling a funeral that has
		// already been handled.
		job = null;
		bossFuneral = false;
		if(pauseCarMove != null)
			pauseCarMove.gameObject.active=true;
		if(collider != null)
			collider.isTrigger = false;
		stopped = false;

		carPath.SwapBlockers(false);
	}
}
