/*
 * Sprite-based skier animation: each frame it swaps the renderer's main texture according to the
 * ControlSkierSCript state. While racing, the angle is averaged over the last six readings, passed
 * back to the controller through SetSmoothedAngle and mapped to one of the steering sprites.
 * Start, win, fail, miss-fail and fall play as flip-books that share one frame counter and timer,
 * both reset when a sequence ends. The last frame of each sequence changes the controller's state:
 * it starts the run, or moves to eFinish or eIdle.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class AnimSkierScript : UnityEngine.MonoBehaviour {
	public Texture2D[] SkierSprites;
	public Texture2D[] ShussSprites;
	public Texture2D[] StartSprites;
	public Texture2D[] WinSprites;
	public Texture2D[] FailSprites;
	public Texture2D[] FallSprites;
	private float TimeElapsedScinceLastFrame;
	private int CurrentIndex;
	private float PreviousAngle;
	/// <summary>
	/// The six most recent angles, newest first; reset to zeros when the run starts.
	/// </summary>
	private float[] AnglesSample;
	private ControlSkierSCript scr;

	public AnimSkierScript()
	{
		AnglesSample = new float[6];
	}

	/**
	 * @method	AnimSkierScript::Awake
	 * @return	void
	 */
	public virtual void Awake()
	{
		scr = (ControlSkierSCript)gameObject.GetComponent(typeof(ControlSkierSCript));
	}

	/**
	 * @method	AnimSkierScript::Update
	 * @return	void
	 */
	public virtual void Update()
	{
		if (scr.GetState() == eSkierState.eWait)
		{
			gameObject.GetComponent<Renderer>().material.mainTexture = StartSprites[0];
			// Waiting shows the first start frame and rewinds the shared counter, so the start
			// flip-book begins at frame 1.
			CurrentIndex = 0;
		}

		else if
		(
			(scr.GetState() == eSkierState.ePlay) ||
			(scr.GetState() == eSkierState.eSuccess) ||
			(scr.GetState() == eSkierState.eMiss)
		)
		{
			var angle = scr.GetAngle();
			var maxAngle = scr.GetAngleMaxSkier();

			int i;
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

			angle = totalAngle / AnglesSample.Length;
			// The controller receives the same six-sample mean that picks the sprite.
			scr.SetSmoothedAngle(angle);

			// Splits -maxAngle..maxAngle over the sprites around a middle one. With 9 sprites and
			// maxAngle 40 there are 10 degrees per sprite, so 25 maps to 4 + floor(2.5) = 6 and
			// -25 to 4 + floor(-2.5) = 1; the clamp keeps the index in 0..8.
			var anglePerSprite = maxAngle / ((SkierSprites.Length - 1) * 0.5f);

			var index = (int)((SkierSprites.Length - 1) * 0.5f + Mathf.Floor(Mathf.Clamp(angle / anglePerSprite, -(SkierSprites.Length - 1) * 0.5f, (SkierSprites.Length - 1) * 0.5f)));

			// ShussSprites uses the same index, so it needs at least as many entries as
			// SkierSprites.
			if (scr.IsShussing())
				gameObject.GetComponent<Renderer>().material.mainTexture = ShussSprites[index];
			else
				gameObject.GetComponent<Renderer>().material.mainTexture = SkierSprites[index];
		}

		else if (scr.GetState() == eSkierState.eStart)
		{
			TimeElapsedScinceLastFrame += Time.deltaTime;

			// A frame advances once more than 0.016 s has built up, at most one per Update, so at
			// 30 fps every Update advances a frame.
			if (TimeElapsedScinceLastFrame > 0.016f)
			{
				TimeElapsedScinceLastFrame = 0;

				// Shows frames 1 to Length-2, then jumps to the last frame: with 5 sprites it
				// shows 1, 2 and 3, then 4, and starts the run.
				if (CurrentIndex + 2 < StartSprites.Length)
				{
					CurrentIndex++;
					gameObject.GetComponent<Renderer>().material.mainTexture = StartSprites[CurrentIndex];
				}
				else
				{
					CurrentIndex = 0;
					TimeElapsedScinceLastFrame = 0;

					gameObject.GetComponent<Renderer>().material.mainTexture = StartSprites[StartSprites.Length - 1];

					AnglesSample = new float[6];

					scr.SkierStart();

				}
			}
		}

		else if (scr.GetState() == eSkierState.eMissFail)
		{
			TimeElapsedScinceLastFrame += Time.deltaTime;

			if (TimeElapsedScinceLastFrame > 0.016f)
			{
				TimeElapsedScinceLastFrame = 0;

				if (CurrentIndex + 2 < FailSprites.Length)
				{
					CurrentIndex++;
					gameObject.GetComponent<Renderer>().material.mainTexture = FailSprites[CurrentIndex];
				}
				else
				{
					CurrentIndex = 0;
					TimeElapsedScinceLastFrame = 0;

					gameObject.GetComponent<Renderer>().material.mainTexture = FailSprites[FailSprites.Length - 1];

					// Miss-fail ends in eIdle, while fail, below, ends in eFinish.
					scr.SetState(eSkierState.eIdle);
				}
			}
		}

		else if (scr.GetState() == eSkierState.eWin)
		{
			TimeElapsedScinceLastFrame += Time.deltaTime;

			if (TimeElapsedScinceLastFrame > 0.016f)
			{
				TimeElapsedScinceLastFrame = 0;

				if (CurrentIndex + 2 < WinSprites.Length)
				{
					CurrentIndex++;
					gameObject.GetComponent<Renderer>().material.mainTexture = WinSprites[CurrentIndex];
				}
				else
				{
					CurrentIndex = 0;
					TimeElapsedScinceLastFrame = 0;

					gameObject.GetComponent<Renderer>().material.mainTexture = WinSprites[WinSprites.Length - 1];

					scr.SetState(eSkierState.eFinish);
				}
			}
		}

		else if (scr.GetState() == eSkierState.eFail)
		{
			TimeElapsedScinceLastFrame += Time.deltaTime;

			if (TimeElapsedScinceLastFrame > 0.016f)
			{
				TimeElapsedScinceLastFrame = 0;

				if (CurrentIndex+2 < FailSprites.Length)
				{
					CurrentIndex++;
					gameObject.GetComponent<Renderer>().material.mainTexture = FailSprites[CurrentIndex];
				}
				else
				{
					CurrentIndex = 0;
					TimeElapsedScinceLastFrame  = 0;

					gameObject.GetComponent<Renderer>().material.mainTexture = FailSprites[FailSprites.Length - 1];

					scr.SetState(eSkierState.eFinish);
				}
			}        
		}

		else if (scr.GetState() == eSkierState.eFall)
		{
			TimeElapsedScinceLastFrame += Time.deltaTime;

			if (TimeElapsedScinceLastFrame > 0.016f)
			{
				TimeElapsedScinceLastFrame = 0;

				if (CurrentIndex+2 < FallSprites.Length)
				{
					CurrentIndex++;
					gameObject.GetComponent<Renderer>().material.mainTexture = FallSprites[CurrentIndex];
				}
				else
				{
					CurrentIndex = 0;
					TimeElapsedScinceLastFrame  = 0;

					gameObject.GetComponent<Renderer>().material.mainTexture = FallSprites[FallSprites.Length - 1];

					scr.SetState(eSkierState.eIdle);
				}
			}
		}
	
		else if (scr.GetState() == eSkierState.eInStartGate)	
			gameObject.GetComponent<Renderer>().material.mainTexture = StartSprites[0];
	}	
}
