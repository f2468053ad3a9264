/*
 * Drives one thrown ball. It caches the manager singletons, keeps a projector above the ball, sets
 * the rolling sound by depth and handles the split and tap-hole power-ups. Trigger contacts decide
 * the outcome: a reset collider counts a miss, and a combo object records a pending reward. A
 * named score collider scores, pays any matching combo and plays a goal sound before the ball is
 * destroyed. Copies made by SplitBall carry the "splitedBall" tag, which keeps them from resetting
 * the camera or the hit streak.
 */
using UnityEngine;

public class BallHandler : MonoBehaviour
{
	public bool _IsPaused;
	/// <summary>
	/// Set by AddPowerUp; a held split is cleared once used or once the ball reaches the Breaker.
	/// </summary>
	private gePowerUpType mpowerUpType;
	private  GameManager mgameManager;
	private InputManager minputManager;
	private ScoreManager mscoreManager;
	/// <summary>
	/// Set on the first Breaker contact, so the speed is reassigned only once per ball.
	/// </summary>
	private bool mbisTargetSpeedAsigned;
	private bool mbisBallCountConstant;
	/// <summary>
	/// Name of the last combo trigger entered; a later score trigger with the same name pays that
	/// combo.
	/// </summary>
	private string mstrComboName=string.Empty;
	private string mstrGoalName="/n";
	private bool misComboAchhieved;
	/// <summary>
	/// Guards the one-time removal of the rolling sound.
	/// </summary>
	private bool mIsbreakerCrossed;
	private ComboObject mcomboObject;
	private geComboType  mcombotype;
	private Transform mProjector;
	/// <summary>
	/// Offset kept between projector and ball, 0.25 up once SetProjectorPosition gets a projector.
	/// </summary>
	private Vector3 mvProjectorHightDiff;

	public  Renderer _Ball;


	void  Awake ()
	{
		mgameManager = GameManager.GetInstance();

		mscoreManager=ScoreManager.GetInsTnce();
		minputManager=InputManager.instance;
	}

	void Start()
	{

		// Only M_Sports_Mode swaps the ball texture to the selected ball.
		if (GameSceneHandler.Instance._eGameStates == GameSceneHandler.eGameStates.M_Sports_Mode) 
		{
			_Ball = gameObject.GetComponent<Renderer> ();
			UpdateTexture ();
		}
	}
	void UpdateTexture()
	{
		// The "BallCountMSposrts" preference indexes GameManager.instance._Ball, so it must be a
		// valid index into that array.
		_Ball.material.mainTexture = GameManager.instance._Ball [PlayerPrefs.GetInt ("BallCountMSposrts")]._BallTexture;
	}
	void Update()
	{
		if(mProjector!=null)
		{
			mProjector.position=transform.position + mvProjectorHightDiff;
		}
		// A click after the throw spends a held split power-up; clearing it prevents a second
		// split.
		if(Input.GetMouseButtonDown(0) && InputManager.instance.GetInputStatus()==geInputStatus.afterThrow)
		{
			if(mpowerUpType==gePowerUpType.splitBall)
			{
				SplitBall();
				PopupManger.instance.CleareList();
				mpowerUpType=gePowerUpType.None;
			}
		}
		// Past z 2.353127 the rolling sound component is removed, once.
		if(transform.position.z >= 2.353127f && !mIsbreakerCrossed)
		{
			Destroy (transform.GetComponent<AudioSource> ());
			mIsbreakerCrossed = true;
		}
		// While the ball moves at 0.1 or faster, volume falls with depth: 1.0 before z 1 and 0.5
		// from there to 2.353127. A ball at rest is muted.
		if (transform.GetComponent<AudioSource> () != null) 
		{
			if (transform.GetComponent<Rigidbody> ().velocity.magnitude >= 0.1f) 
			{
				if (transform.position.z >= 2.353127f)
				{
					transform.GetComponent<AudioSource>().volume = 0.25f;
				}
				else if (transform.position.z >= 1f)
				{
					transform.GetComponent<AudioSource>().volume = 0.5f;
				}
				else
				{
					transform.GetComponent<AudioSource>().volume = 1.0f;
				}
			} 
			else 
			{
				transform.GetComponent<AudioSource>().volume=0;
			}
		}
	}
	public 	gePowerUpType GetPowerType()
	{
		return mpowerUpType;
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.GetComponent<Collider>().name == "RessettingCollider")
		{
			// Split copies skip the streak and camera resets; only the main ball drives them.
			if(transform.tag !="splitedBall")
			{
				ScoreManager.GetInsTnce().IncreaseContinuousHitCount(false);
				minputManager.SetInputStatus(geInputStatus.resetCamera);
			}
			// Destroy takes effect after the current frame's updates, so the lines below still
			// run.
			Destroy(gameObject);
			AudioManager.instance.OnMissed();
			GameManager.instance._TotalBall+=1;
		}
		
		// Records the combo reward; it is paid only if a later score trigger has this collider's
		// name.
		if(other.GetComponent<Collider>().tag == "comboObj")
		{	
			mstrComboName=other.GetComponent<Collider>().name;
			mcomboObject=other.GetComponent<Collider>().gameObject.GetComponent<ComboObject>();
			mcombotype=mcomboObject._ecomboType;
			misComboAchhieved=true;
			GameManager.instance._TotalBall+=1;
		}
		if(other.GetComponent<Collider>().name=="50score" || other.GetComponent<Collider>().name=="40score" ||
			other.GetComponent<Collider>().name=="30score" || other.GetComponent<Collider>().name=="20score" ||
			other.GetComponent<Collider>().name=="100scorer" || other.GetComponent<Collider>().name=="100scorel" ||
			other.GetComponent<Collider>().name=="10score" ||other.GetComponent<Collider>().name=="300scorer" ||
			other.GetComponent<Collider>().name=="300scorel" ||other.GetComponent<Collider>().name=="200scorer" ||
			other.GetComponent<Collider>().name=="200scorel" ||
			other.GetComponent<Collider>().name=="100score")
		{
			// Score-named colliders tagged comboObj were handled above and do not score.
			if(other.GetComponent<Collider>().tag!= "comboObj")
			{
				mstrGoalName=other.GetComponent<Collider>().name;
				mscoreManager.CalculateScore(other.GetComponent<Collider>().name,mpowerUpType);
				// The combo object and the score collider are different colliders with the same
				// name; a match pays the reward by combo type.
				if(mstrGoalName == mstrComboName)
				{
					ParticleManager.instance.CreateParticle(geParticleType.comboRecivingParticle,other.GetComponent<Collider>().transform.position);
					AudioManager.instance.OnGettingExtraTicket();
					switch(mcombotype)
					{
					
					case geComboType.ballIncreasor:
						mbisBallCountConstant=true;
						mgameManager.ChangeBallCountingCondition();			
					break;
					case geComboType.extraTicket:
						mscoreManager.AddCurentExtarTicket(mcomboObject._ivalueToIncrease);
					break;
					case geComboType.extraPoint:
						mscoreManager.AddExtraPoint(mcomboObject._ivalueToIncrease);
					break;
					}
				}

				ParticleManager.GetInstance().CreateParticle(geParticleType.goal,other.GetComponent<Collider>().transform.position);
				// Cup-tagged goals extend the hit streak; other goals reset it, but only for the
				// main ball.
				if(other.GetComponent<Collider>().tag=="cup")
				{
					mscoreManager.IncreaseContinuousHitCount(true);
				}
				else if(transform.tag !="splitedBall")
				{
					mscoreManager.IncreaseContinuousHitCount(false);
				}

				// As a trigger, the ball no longer collides physically until the deferred Destroy
				// removes it.
				transform.GetComponent<Collider>().isTrigger=true;
				if(transform.tag !="splitedBall")
				{
				minputManager.SetInputStatus(geInputStatus.resetCamera);
				}
				Destroy(gameObject);
			
				CallGoalSound(other.GetComponent<Collider>().name);
				GameManager.instance._TotalBall+=1;
			}
		}

	}
	void OnDestroy()
	{
		// Runs for every destroyed ball, split copies included. The extra ball needs
		// miballCounting at 9 and every counted ball perfect, e.g. 9 perfect out of 9 total.
		if (GameManager.instance.miballCounting == 9 && GameManager.instance._PerfectBallScore >=9 && GameManager.instance._TotalBall>=9 && GameManager.instance._PerfectBallScore == GameManager.instance._TotalBall) 
		{
			if (GameSceneHandler.Instance._eGameStates == GameSceneHandler.eGameStates.M_Sports_Mode)
			{
				// The decrement also keeps this block from firing again for the next destroyed
				// ball.
				GameManager.instance.miballCounting--;
				Debug.Log ("Extra Ball");
				GameManager.instance.ExtraPopUp ();
			}
		}
	}

	void OnCollisionEnter(Collision collision)
	{	
		if(collision.collider.name == "Breaker" && mbisTargetSpeedAsigned==false)
		{
			float tempSpeed;
			Vector3 tempDir ;
			// Normal throws keep their direction and take their speed from TargetSpeed.
			if (mpowerUpType != gePowerUpType.tapHole) {
				tempSpeed = GameManager.instance.TargetSpeed (transform);
				tempDir = GetComponent<Rigidbody> ().velocity.normalized;
			}
			else
			{
				Vector3 dir = (mgameManager.GetTapPosition () - transform.position);
				tempDir = transform.GetComponent<Rigidbody> ().velocity;
				// Tap-hole: the sideways part is replaced by the tap offset's x, doubled either
				// way. For example, velocity (0.2,1,5) with offset x 0.5 becomes (1,1,5) before
				// normalising.
				tempDir.x =dir.x;
				if (tempDir.x > 0)
					tempDir.x *= 2;
				if (tempDir.x < 0)
					tempDir.x *= 2;
				
				tempSpeed = GameManager.instance.ProjectileSpeed(mgameManager.GetTapPosition (), transform, true);
				
				tempDir = tempDir.normalized;
			}
			// The direction is unit length, so tempSpeed alone sets the speed.
			transform.GetComponent<Rigidbody>().velocity= tempDir * tempSpeed;
			mbisTargetSpeedAsigned = true;

			// A split not used before the Breaker is discarded.
			if(mpowerUpType==gePowerUpType.splitBall)
			{
				PopupManger.instance.CleareList();
				mpowerUpType=gePowerUpType.None;
			}
		}
		if(collision.collider.name ==  "DownInclined")
		{
			minputManager.AddBallRallSound(transform.gameObject);
		}
		if(collision.collider.name == "backCollider")
		{
			// A split copy hitting the back is just removed; the main ball instead ends the throw
			// and changes the ball counting.
			if(transform.tag =="splitedBall")
			{
				Destroy(gameObject);
			}
			else
			{
				ScoreManager.GetInsTnce().IncreaseContinuousHitCount(false);
				minputManager.SetInputStatus(geInputStatus.resetCamera);
				mgameManager.ChangeBallCountingCondition();
				
			}
		}
		if(collision.collider.name == "InclindPlaneCollider")
		{
			minputManager.AddBallRallSound(transform.gameObject);
		}
	}

	public void AddPowerUp (gePowerUpType ppowertype)
	{
		mpowerUpType=ppowertype;
	}
	public	void SplitBall()
	{
		// instatntiation of the first split ball...
		GameObject ball1 = Instantiate(transform.gameObject);
		// Tagged so the miss and goal code treats the copies as extras.
		ball1.tag="splitedBall";
		ball1.name="splitedBall1";
		Vector3 velocity = GetComponent<Rigidbody>().velocity;
		// The axis is perpendicular to the velocity and world x. For a throw straight down +z it
		// is the y axis, so the ±5 degree turns spread the copies left and right.
		Vector3 axisOfRotation = Vector3.Cross(velocity, Vector3.right);
		velocity = Quaternion.AngleAxis(5, axisOfRotation) * velocity;
		ball1.GetComponent<Rigidbody>().velocity=velocity;


		// instatntiation of the sescond split ball...
		GameObject ball2 = Instantiate(transform.gameObject);
		ball2.tag="splitedBall";
		ball2.name="splitedBall2";
		
		// Read from the original again, so the second copy turns -5 degrees from the same
		// velocity, not from the first copy's.
		Vector3 velocity2 = GetComponent<Rigidbody>().velocity;
		axisOfRotation = Vector3.Cross(velocity2, Vector3.right);
		velocity=Quaternion.AngleAxis(-5, axisOfRotation)*velocity2;
		ball2.GetComponent<Rigidbody>().velocity=velocity;
		InputManager.instance.AssignSplitedBallReference(ball1,ball2);

	}
	public void CallGoalSound(string pstrname)
	{
		// Plain "100score" has no case, so it plays no sound and adds no perfect count. Only the
		// two 100 sides add to _PerfectBallScore, and 200 and 300 reuse the 100 sound.
		switch(pstrname)
		{	
		case "10score":
			AudioManager.instance.OnGoal10();			
			break;
		case "20score":
			AudioManager.instance.OnGoal20();			
			break;
		case "30score":
			AudioManager.instance.OnGoal30();			
			break;
		case "40score":
			AudioManager.instance.OnGoal40();
			break;
		case "50score":
			AudioManager.instance.OnGoal50();			
			break;
		case "100scorel":
			AudioManager.instance.OnGoal100();	
			GameManager.instance._PerfectBallScore += 1;

			break;
		case "100scorer":
			AudioManager.instance.OnGoal100();
			GameManager.instance._PerfectBallScore += 1;

			break;
		case "200scorel":
			AudioManager.instance.OnGoal100();
			break;
		case "200scorer":
			AudioManager.instance.OnGoal100();
			break;
		case "300scorel":
			AudioManager.instance.OnGoal100();
			break;
		case "300scorer":
			AudioManager.instance.OnGoal100();
			break;

		}
	}
	public void SetProjectorPosition(Transform pProjector)
	{
		mProjector= pProjector;
		// With null, Update stops moving the projector; otherwise the projector snaps to the ball
		// and then stays 0.25 above it.
		if(mProjector!=null)
		{
			mProjector.position=transform.position;
			mvProjectorHightDiff=0.25f*Vector3.up;
		}
	}
}
