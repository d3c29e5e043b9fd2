/*
 * Drives the skier's 3D Animation component and its two snow particle emitters from the state of
 * the ControlSkierSCript on the same object, once per frame. The steering clips (turn, schuss and
 * jump) are never played forward: each is paused at a time proportional to the skier's angle and
 * sampled, so the clip works as a pose lookup. During the run the angle is smoothed over the last
 * six readings, and the chosen pose is passed to GhostManagerScript as a key. The start, win, fail
 * and fall clips are watched until their time reaches their length, and then the controller's
 * state is moved on.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class AnimSkier3DScript : UnityEngine.MonoBehaviour {
	private float TimeElapsedScinceLastFrame;
	private int CurrentIndex;
	private float PreviousAngle;
	/// <summary>
	/// The six most recent skier angles, newest at index 0; their mean is the angle used to pick
	/// the pose.
	/// </summary>
	private float[] AnglesSample;
	private ControlSkierSCript scr;
	private FollowSkierScript CamScr;
	private ParticleSystem SnowPSLeft;
	private ParticleSystem SnowPSRight;
	private GameObject PSL;
	private GameObject PSR;
	/// <summary>
	/// Pose code of the last clip chosen, stored with each ghost key: 1 turnleft, 2 turnright, 3
	/// schussleft, 4 schussright, 5 jumpleft, 6 jumpright; start keys use 0.
	/// </summary>
	private int AnimType;
	private GhostManagerScript GhostMgr;

	public AnimSkier3DScript()
	{
		AnglesSample = new float[6];
	}

	public virtual void Awake()
	{
		// Resolves the controller, the follow camera (found by the object name "Main Camera") and
		// the instance from GhostManagerScript.GetInstance; Update dereferences all three every
		// frame, so each must exist when this object wakes.
		scr = (ControlSkierSCript)gameObject.GetComponent(typeof(ControlSkierSCript));
		var mainCamera = GameObject.Find("Main Camera");
		CamScr = (FollowSkierScript)mainCamera.GetComponent(typeof(FollowSkierScript));
		GhostMgr = GhostManagerScript.GetInstance();
	}

	public virtual void Start()
	{
		GetComponent<Animation>()["turnright"].time = 0;
		GetComponent<Animation>()["turnleft"].speed = 0;
		GetComponent<Animation>()["schussright"].time = 0;
		GetComponent<Animation>()["schussleft"].speed = 0;
		GetComponent<Animation>()["jumpright"].time = 0;
		GetComponent<Animation>()["jumpleft"].speed = 0;
		// The one-shot clips play 1.2 times as fast as authored and hold their final pose; Update
		// detects their end by comparing time with length.
		GetComponent<Animation>()["start"].wrapMode = WrapMode.ClampForever;
		GetComponent<Animation>()["start"].speed = 1.2f;
		GetComponent<Animation>()["fail"].wrapMode = WrapMode.ClampForever;
		GetComponent<Animation>()["fail"].speed = 1.2f;
		GetComponent<Animation>()["win"].wrapMode = WrapMode.ClampForever;
		GetComponent<Animation>()["win"].speed = 1.2f;
		GetComponent<Animation>()["fall"].wrapMode = WrapMode.ClampForever;
		GetComponent<Animation>()["fall"].speed = 1.2f;
		// Both snow emitters are looked up by scene object name and start with no emission; Update
		// turns them on and off by state.
		PSL = GameObject.Find("SmokeLeft").gameObject;
		SnowPSLeft = (ParticleSystem)PSL.GetComponent(typeof(ParticleSystem));
		SnowPSLeft.emissionRate = 0;

		PSR = GameObject.Find("SmokeRight").gameObject;
		SnowPSRight = (ParticleSystem)PSR.GetComponent(typeof(ParticleSystem));
		SnowPSRight.emissionRate = 0;
	}

	public virtual void Update()
	{
		switch (scr.GetState())
		{
			case eSkierState.eWait:
			case eSkierState.eIdle:
			case eSkierState.eInStartGate:
			case eSkierState.eInfo:
				// Pre-race states freeze the start clip on its first frame: time 0, speed 0, then
				// Sample applies that pose at once.
				GetComponent<Animation>().Play("start");
				GetComponent<Animation>()["start"].time  = 0;
				GetComponent<Animation>()["start"].speed = 0;
				GetComponent<Animation>().Sample();
				SnowPSLeft.Stop();
				SnowPSRight.Stop();
				break;
			case eSkierState.eContinue:
			{
				// On resume the whole buffer is filled with the current angle, so the six-sample
				// mean in the following play frames starts from it and not from older readings.
				var angle = scr.GetAngle();

				// Clip time is 2 s per 90 degrees: 45 gives 1.0 s into turnright; -45 gives -1.0,
				// negated below to 1.0 s into turnleft. A zero angle takes the left branch at time
				// 0.
				var clipTime = 2.0f * (angle / 90.0f);
				int i;
				for (i = AnglesSample.Length - 1; i >= 0; i--)
				{
					AnglesSample[i] = angle;
				}

				if (angle > 0)
				{
					AnimType = 2;
					GetComponent<Animation>().Play("turnright");

					GetComponent<Animation>()["turnright"].time = clipTime;
					GetComponent<Animation>()["turnright"].speed = 0;
					GetComponent<Animation>().Sample();
				}
				else
				{
					clipTime = -clipTime;
					AnimType = 1;
					GetComponent<Animation>().Play("turnleft");

					GetComponent<Animation>()["turnleft"].time = clipTime;
					GetComponent<Animation>()["turnleft"].speed = 0;
					GetComponent<Animation>().Sample();
				}

				break;
			}

			case eSkierState.ePlay:
			case eSkierState.eSuccess:
			case eSkierState.eMiss:
			{
				var angle = scr.GetAngle();
				var maxAngle = scr.GetAngleMaxSkier();
				var pos = scr.GetPosition();
				var raceTime = scr.GetRaceTime();

				int i;
				// Shifts the buffer one slot toward the end, dropping the oldest angle, then puts
				// the new reading at index 0.
				for (i = AnglesSample.Length - 1; i > 0; i--)
				{
					AnglesSample[i] = AnglesSample[i - 1];
				}
				AnglesSample[0] = angle;

				float totalAngle = 0;
				for (i = 0; i < AnglesSample.Length; i++)
				{
					totalAngle += AnglesSample[i];
				}
				// Oldest minus newest over the window. If readings rise from 4 (oldest) to 10
				// (newest), the result is -6 and spray goes to the left emitter; it is positive
				// when the angle is falling, which feeds the right emitter.
				var accAngle = AnglesSample[AnglesSample.Length - 1] - AnglesSample[0];

				// Emission grows with the square of both speed and angle change: GetSpeed 200
				// gives 2, squared 4, and with accAngle -6 the rate is 15 * 4 * 36 = 2160. While
				// jumping both emitters are off.
				var speed = scr.GetSpeed() * 0.01f;
				var speedSquared = speed * speed;

				if (scr.IsJumping())
				{
					SnowPSLeft.emissionRate = 0;
					SnowPSRight.emissionRate = 0;
				}
				else if (accAngle > 0)
				{
					SnowPSRight.emissionRate = 15 * speedSquared * accAngle * accAngle;
					SnowPSLeft.emissionRate = 0;
				}
				else
				{
					SnowPSRight.emissionRate = 0;        
					SnowPSLeft.emissionRate = 15 * speedSquared * accAngle * accAngle;
				}

				// The pose uses the six-sample mean, not the raw angle, which damps frame-to-frame
				// jitter; the raw reading drives only the spray.
				angle = totalAngle / AnglesSample.Length;
				var clipTime = 2.0f * (angle / 90.0f);

				// The pose priority is the same on both sides: jump first, then schuss, then turn.
				// A positive mean selects the right-hand clips.
				if (angle > 0)
				{
					if (scr.IsJumping())
					{
						AnimType = 6;
						GetComponent<Animation>().Play("jumpright");

						GetComponent<Animation>()["jumpright"].time = clipTime;
						GetComponent<Animation>()["jumpright"].speed = 0;
						GetComponent<Animation>().Sample();
					}
					else if (scr.IsShussing())
					{
						AnimType = 4;
						GetComponent<Animation>().Play("schussright");

						GetComponent<Animation>()["schussright"].time = clipTime;
						GetComponent<Animation>()["schussright"].speed = 0;
						GetComponent<Animation>().Sample();
					}
					else
					{
						AnimType = 2;
						GetComponent<Animation>().Play("turnright");

						GetComponent<Animation>()["turnright"].time = clipTime;
						GetComponent<Animation>()["turnright"].speed = 0;
						GetComponent<Animation>().Sample();
					}
				}
				else
				{
					clipTime = -clipTime;

					if (scr.IsJumping())
					{
						AnimType = 5;
						GetComponent<Animation>().Play("jumpleft");

						GetComponent<Animation>()["jumpleft"].time = clipTime;
						GetComponent<Animation>()["jumpleft"].speed = 0;
						GetComponent<Animation>().Sample();
					}
					else if (scr.IsShussing())
					{
						AnimType = 3;
						GetComponent<Animation>().Play("schussleft");

						GetComponent<Animation>()["schussleft"].time = clipTime;
						GetComponent<Animation>()["schussleft"].speed = 0;
						GetComponent<Animation>().Sample();
					}
					else
					{
						AnimType = 1;
						GetComponent<Animation>().Play("turnleft");

						GetComponent<Animation>()["turnleft"].time = clipTime;
						GetComponent<Animation>()["turnleft"].speed = 0;
						GetComponent<Animation>().Sample();
					}
				}

				// Keys are recorded only in ePlay, not in eSuccess or eMiss, with the race time,
				// the positive clip time, the position and the pose code.
				if (scr.GetState() == eSkierState.ePlay)
					GhostMgr.AddKey(raceTime, clipTime, pos, AnimType);
				break;
			}

			case eSkierState.eStart:
				// The race starts once the start clip ends (ClampForever clips hold their last frame
				// and never stop playing, so the clip's time tells). The buffer is reset so the first
				// frames don't average angles from before the start.
				if (GetComponent<Animation>()["start"].time >= GetComponent<Animation>()["start"].length)
				{
					scr.SkierStart();

					AnglesSample = new float[6];

					SnowPSLeft.Play();
					SnowPSRight.Play();
				}
				else
					GhostMgr.AddKey(scr.GetRaceTime(),  GetComponent<Animation>()["start"].time, scr.GetPosition(), 0);
				break;

			case eSkierState.eMissFail:
				break;

			case eSkierState.eWin:
				if (GetComponent<Animation>()["win"].time >= GetComponent<Animation>()["win"].length)
				{
					// When the win clip ends, the next state is chosen. In world tour mode it is
					// eGiftAward if AwardGifts returns true. Outside world tour and its replay, it
					// is eGiftAward only when BeatMedal is true. Otherwise it is eFinish.
					if (MainMenuScript.IsWorldTour())
					{
						if (WorldTourManagerScript.GetInstance().AwardGifts())
							scr.SetState(eSkierState.eGiftAward);
						else
							scr.SetState(eSkierState.eFinish);
					}
					else if (!MainMenuScript.IsWorldTourReplay())
					{
						if (scr.BeatMedal())
							scr.SetState(eSkierState.eGiftAward);
						else
							scr.SetState(eSkierState.eFinish);
					}
					else
						scr.SetState(eSkierState.eFinish);

					// The spray is stopped and camera smoothing restored once, on this transition
					// only.
					SnowPSLeft.Stop();
					SnowPSRight.Stop();
					CamScr.RestoreSmooth();
				}
				else
				{
					// For the first 0.5 s of the clip the right emitter bursts at a fixed 800
					// whatever the speed; after that both are silent.
					if (GetComponent<Animation>()["win"].time < 0.5)
					{
						SnowPSRight.emissionRate = 800;
						SnowPSLeft.emissionRate = 0;
					}
					else
					{
						SnowPSRight.emissionRate = 0;
						SnowPSLeft.emissionRate = 0;
					}
				}

				break;

			case eSkierState.eFail:
				// Fail follows the same pattern as win, with the same spray burst, but always ends
				// in eFinish.
				if (GetComponent<Animation>()["fail"].time >= GetComponent<Animation>()["fail"].length)
				{
					scr.SetState(eSkierState.eFinish);
					SnowPSLeft.Stop();
					SnowPSRight.Stop();
					CamScr.RestoreSmooth();
				}
				else
				{
					if (GetComponent<Animation>()["fail"].time < 0.5)
					{
						SnowPSRight.emissionRate = 800;
						SnowPSLeft.emissionRate = 0;
					}
					else
					{
						SnowPSRight.emissionRate = 0;
						SnowPSLeft.emissionRate = 0;
					}
				}

				break;

			// Falling stops the spray every frame; when the fall clip completes the skier returns
			// to eIdle, which the pre-race branch then handles.
			case eSkierState.eFall:
				SnowPSLeft.Stop();
				SnowPSRight.Stop();
				if (GetComponent<Animation>()["fall"].time >= GetComponent<Animation>()["fall"].length)
					scr.SetState(eSkierState.eIdle);

				break;

			case eSkierState.eSuccessFall:
				SnowPSLeft.Stop();
				SnowPSRight.Stop();
				break;
		}
	}
}
