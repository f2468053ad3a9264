/*
 * Drives the throw of the ball from touch or mouse input as a per-frame state machine on
 * mInputStatus. In idle, a tap on the ball starts a drag; in hold, the ball follows the finger
 * across a user-area surface; crossing a forward depth, or releasing past a small boundary, throws
 * it with a force scaled by drag speed. A second path, tapOnhole, launches the ball straight at a
 * tapped hole with a speed taken from GameManager. SetInputStatusCondition is called after several
 * of these changes because it swaps which of the ball and user-area colliders a ray can hit. Pause
 * and Resume, wired to EventManager, freeze and restore the ball and both split balls.
 */
using System.Collections;
using UnityEngine;

public class InputManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; any InputManager that awakens later overwrites it.
    /// </summary>
    public static InputManager instance;
    /// <summary>
    /// object holds script attached to GameManager object
    /// </summary>
    private GameManager _gameManager;
    
    /// <summary>
    /// potential sound for ball
    /// </summary>
    public AudioClip _BallRallSound;
    /// <summary>
    /// input status enum
    /// </summary>
    public geInputStatus mInputStatus;
    private bool mbisThrown;

    /// <summary>
    /// Every input ray is cast from this camera; it is also slid sideways after a short drag and
    /// eased back by resetCamera.
    /// </summary>
    public Transform _UserCamera;
    /// <summary>
    /// Only its position is read: together with _BallDefaltPos it gives the slope whose y component
    /// a tap-on-hole throw uses.
    /// </summary>
    public Transform _Breaker;

    /// <summary>
    /// Drag positions are clamped to the range _BallMinXValue.._BallMaxXValue on x before the ball
    /// is moved.
    /// </summary>
    public float _BallMaxXValue;

    public float _BallMinXValue;

    /// <summary>
    /// A held ball whose z goes past this value is thrown at once, without waiting for release.
    /// </summary>
    public float _BallforwardDepthValue;

    public float _BallbackwardDepthValue;

    /// <summary>
    /// To stores instance of ray(Global and per Frame )
    /// </summary>
    private Ray mray;

    /// <summary>
    /// To stores data of raycasthit(Global and per frame)
    /// </summary>
    private RaycastHit mhit;

    /// <summary>
    /// To stores Position diffrence between ball and user touch
    /// </summary>
    private Vector3 mPosDifference;

    /// <summary>
    /// Stores ball reference
    /// </summary>
    private GameObject mgBall;

    /// <summary>
    /// Drag rays must hit this surface, tagged userarea; SetInputStatusCondition turns its collider
    /// opposite to the ball's in idle and hold.
    /// </summary>
    public GameObject _UserArea;

    /// <summary>
    /// Sums of the Mouse X and Mouse Y axis deltas over one hold, reset to 0 on entering hold;
    /// their Euclidean length is the drag length used for the throw force.
    /// </summary>
    private float mfdx;

    private float mfdy;

    /// <summary>
    /// resetCamera eases the camera back to this position, while Home restores mvCameraOriginalPos
    /// from Awake instead.
    /// </summary>
    public Vector3 _CamDefaultPosition;

    /// <summary>
    /// Captured from the camera each time idle is entered, and used as the rotation target of
    /// resetCamera.
    /// </summary>
    private Vector3 mvcamDefaultRotation;

    /// <summary>
    /// Target after a short release: the camera keeps its y and z but takes the ball's x.
    /// </summary>
    private Vector3 mvcameraTargetPosition;

    private Vector3 mvballTargetPos;
    /// <summary>
    /// Intial Ball Position
    /// </summary>
    public Vector3 _BallDefaltPos;

    /// <summary>
    /// Start point of the throw direction; it is re-taken on resting frames during a hold, so the
    /// direction reflects the latest stroke.
    /// </summary>
    private Vector3 mvstartPositionInWorld;

    private Vector3 mvballThrowDir;

    private Vector3 mvDragPoint;

    private Vector3 mvPlaneForward;

    public Vector3 mvCameraOriginalPos;


    /// <summary>
    /// True until the ball first passes the first boundary in a hold, so mftimeBeforeThrow is
    /// stamped only once per hold.
    /// </summary>
    private bool mbisFirstTime;

    /// <summary>
    /// Time.time when the ball first reached _BallDefaltPos.z + mffirstBoundry; the throw measures
    /// drag speed from this moment.
    /// </summary>
    private float mftimeBeforeThrow;

    /// <summary>
    /// Position for distination
    /// </summary>
    private Vector3 mvTapPosition;

    /// <summary>
    /// Bool to check the condition
    /// </summary>
    private bool mbistapped;

    /// <summary>
    /// Depth past the default z that the ball must reach: it starts the throw timer and decides
    /// whether a release throws the ball or returns it.
    /// </summary>
    private float mffirstBoundry = 0.1f;

    private float mfsecondBoundry;

    private bool misGamePlayCreated;

    public GameObject _RemainingBallText;

    public GameObject _ScoreText;

    public GameObject _HighestScore;

    /// <summary>
    /// Scene copies of the prefabs above, instantiated once by CreateScoreText and then reused.
    /// </summary>
    GameObject mRemainingBallText;

    GameObject mScoreText;

    GameObject mHighestScore;

    /// <summary>
    /// Velocities saved by Pause, so Resume can give them back after the bodies were made
    /// kinematic.
    /// </summary>
    private Vector3 mvCurrentBallVelocity;

    private Vector3 mvCurrentSplitedBall1Velocity;

    private Vector3 mvCurrentSplitedBall2Velocity;

    private GameObject mgSplitedBall1;

    private GameObject mgSplitedBall2;

    /// <summary>
    /// Ball position before Pause slides it to z -2.2 in idle or tapOnhole; Resume slides it back
    /// here.
    /// </summary>
    private Vector3 mvBallPusePosition;

    /// <summary>
    /// Disables the component so Update does not run until something enables it, such as Resume;
    /// the camera's scene position is saved for Home.
    /// </summary>
    void Awake()
    {
        instance = this;
        _gameManager = GetComponent<GameManager>();
        enabled = false;
        // These static events are unsubscribed in OnDestroy, so they stop calling this component
        // once it is destroyed.
        EventManager.Pause += Pause;
        EventManager.Resume += Resume;
        EventManager.Home += Home;
        mvCameraOriginalPos = _UserCamera.position;
    }

    void Start()
    {
        // With multitouch off, Input.mousePosition and the mouse-button calls follow a single
        // touch.
        Input.multiTouchEnabled = false;
        mfsecondBoundry = _BallforwardDepthValue - 0.2f;
    }

    /// <summary>
    /// Split balls are kept only for pausing, resuming and the getters; none of the input states
    /// move them.
    /// </summary>
    public void AssignSplitedBallReference(GameObject pSplitedBall1, GameObject pSplitedBall2)
    {
        mgSplitedBall1 = pSplitedBall1;
        mgSplitedBall2 = pSplitedBall2;
    }

    void OnDestroy()
    {
        EventManager.Pause -= Pause;
        EventManager.Resume -= Resume;
        EventManager.Home -= Home;
    }

    /// <summary>
    /// Saves the velocities of the ball and split balls, then makes them kinematic without gravity
    /// so they hold still; disabling the component then stops Update.
    /// </summary>
    public void Pause()
    {
        if ((mInputStatus != geInputStatus.idle || mInputStatus != geInputStatus.tapOnhole))
        {
            if (mgBall != null)
            {
                mvCurrentBallVelocity = mgBall.GetComponent<Rigidbody>().velocity;
                mgBall.GetComponent<Rigidbody>().useGravity = false;
                mgBall.GetComponent<Rigidbody>().isKinematic = true;
            }
            if (mgSplitedBall1 != null)
            {
                mvCurrentSplitedBall1Velocity = mgSplitedBall1.GetComponent<Rigidbody>().velocity;
                mgSplitedBall1.GetComponent<Rigidbody>().useGravity = false;
                mgSplitedBall1.GetComponent<Rigidbody>().isKinematic = true;
            }
            if (mgSplitedBall2 != null)
            {
                mvCurrentSplitedBall2Velocity = mgSplitedBall2.GetComponent<Rigidbody>().velocity;
                mgSplitedBall2.GetComponent<Rigidbody>().useGravity = false;
                mgSplitedBall2.GetComponent<Rigidbody>().isKinematic = true;
            }
        }
        // A ball not yet thrown is slid to z -2.2 through SetBallPos, and its position is kept for
        // Resume.
        if (mInputStatus == geInputStatus.idle || mInputStatus == geInputStatus.tapOnhole)
        {
            mvBallPusePosition = mgBall.transform.position;
            Vector3 vPosition = mgBall.transform.position;
            vPosition.z = -2.2f;
            StartCoroutine(SetBallPos(vPosition, false));
        }
        enabled = false;
        if (mgBall != null && mgBall.GetComponent<AudioSource>() != null)
            mgBall.GetComponent<AudioSource>().Pause();
        if (mgSplitedBall1 != null && mgSplitedBall1.GetComponent<AudioSource>() != null)
            mgSplitedBall1.GetComponent<AudioSource>().Pause();
        if (mgSplitedBall2 != null && mgSplitedBall2.GetComponent<AudioSource>() != null)
            mgSplitedBall2.GetComponent<AudioSource>().Pause();
    }

    /// <summary>
    /// Re-enables Update and restores saved velocities; the main ball gets physics and sound back
    /// only outside idle and tapOnhole, while in those states it is slid back to where Pause found
    /// it, without reactivating control.
    /// </summary>
    public void Resume()
    {
        enabled = true;
        if (mInputStatus != geInputStatus.idle && mInputStatus != geInputStatus.tapOnhole)
        {
            if (mgBall != null)
            {
                mgBall.GetComponent<Rigidbody>().useGravity = true;
                mgBall.GetComponent<Rigidbody>().isKinematic = false;
                mgBall.GetComponent<Rigidbody>().velocity = mvCurrentBallVelocity;
            }
            if (mgBall != null && mgBall.GetComponent<AudioSource>() != null)
                mgBall.GetComponent<AudioSource>().Play();
        }
        if (mgSplitedBall1 != null)
        {
            mgSplitedBall1.GetComponent<Rigidbody>().useGravity = true;
            mgSplitedBall1.GetComponent<Rigidbody>().isKinematic = false;
            mgSplitedBall1.GetComponent<Rigidbody>().velocity = mvCurrentSplitedBall1Velocity;
        }
        if (mgSplitedBall2 != null)
        {
            mgSplitedBall2.GetComponent<Rigidbody>().useGravity = true;
            mgSplitedBall2.GetComponent<Rigidbody>().isKinematic = false;
            mgSplitedBall2.GetComponent<Rigidbody>().velocity = mvCurrentSplitedBall2Velocity;
        }
        if (mInputStatus == geInputStatus.idle || mInputStatus == geInputStatus.tapOnhole)
            StartCoroutine(SetBallPos(mvBallPusePosition, false));
        if (mgSplitedBall1 != null && mgSplitedBall1.GetComponent<AudioSource>() != null)
            mgSplitedBall1.GetComponent<AudioSource>().Play();
        if (mgSplitedBall2 != null && mgSplitedBall2.GetComponent<AudioSource>() != null)
            mgSplitedBall2.GetComponent<AudioSource>().Play();
    }

    public void Home()
    {
        _UserCamera.position = mvCameraOriginalPos;
    }
    /// <summary>
    /// Returns to aiming: sets idle and applies its collider setup, which also records the camera
    /// rotation.
    /// </summary>
    public void ActivateControl()
    {
        mInputStatus = geInputStatus.idle;
        SetInputStatusCondition();
    }

    /// <summary>
    /// The new ball loses any AudioSource, so it stays silent until AddBallRallSound adds one at
    /// the throw.
    /// </summary>
    public void AssignBallRef(GameObject pballRef)
    {
        mgBall = pballRef;
        if (mgBall.GetComponent<AudioSource>() != null)
        {
            Destroy(mgBall.GetComponent<AudioSource>());
        }
    }

    /// <summary>
    /// Applies the collider and physics setup for the current state; none and cameraFollow change
    /// nothing. In idle only the ball can take the tap ray, and in hold only the user area can, so
    /// drag rays pass through the ball.
    /// </summary>
    public void SetInputStatusCondition()
    {
        switch (mInputStatus)
        {
            case geInputStatus.none:
                break;
            case geInputStatus.idle:
                mvcamDefaultRotation = _UserCamera.eulerAngles;
                _UserArea.GetComponent<Collider>().enabled = false;
                mgBall.GetComponent<Collider>().enabled = true;
                break;
            case geInputStatus.hold:
                _UserArea.GetComponent<Collider>().enabled = true;
                mgBall.GetComponent<Collider>().enabled = false;
                // The drag sums and the first-boundary flag start fresh for each hold.
                mfdx = 0;
                mfdy = 0;
                mbisFirstTime = true;
                break;
            case geInputStatus.cameraFollow:
                break;
            case geInputStatus.Throw:
                _UserArea.GetComponent<Collider>().enabled = true;
                mgBall.GetComponent<Collider>().enabled = true;
                // Physics is turned on here so that the AddForce in the Throw case of Update acts
                // on a dynamic body.
                mgBall.GetComponent<Rigidbody>().isKinematic = false;
                mgBall.GetComponent<Rigidbody>().useGravity = true;
                break;
        }

    }

    void Update()
    {
        switch (mInputStatus)
        {
            case geInputStatus.idle:
                // The ray is built on every idle frame but is only cast on a press.
                mray = _UserCamera.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
                if (Input.GetMouseButtonDown(0))
                {
                    if (Physics.Raycast(mray, out mhit))
                    {
                        // The ball's collider is disabled and the user area's enabled before
                        // casting again from the same point, so the second hit lies behind the
                        // ball; storing its offset from the ball keeps the ball from jumping to
                        // the finger.
                        if (mhit.collider.tag == "ball")
                        {
                            mhit.collider.enabled = false;
                            _UserArea.GetComponent<Collider>().enabled = true;
                            mray = _UserCamera.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
                            if (Physics.Raycast(mray, out mhit))
                            {
                                mvDragPoint = mhit.point;
                                mPosDifference = mvDragPoint - mgBall.transform.position;
                                mvstartPositionInWorld = mgBall.transform.position;
                                mInputStatus = geInputStatus.hold;
                                SetInputStatusCondition();
                            }
                        }
                    }
                }
                break;
            case geInputStatus.hold:
                if (Input.GetMouseButton(0))
                {
                    // A frame with no mouse movement resets the throw origin to the ball's current
                    // x and y at the default depth, so the direction comes from the last stroke
                    // only.
                    if (Input.GetAxis("Mouse X") == 0 && Input.GetAxis("Mouse Y") == 0)
                    {
                        mvstartPositionInWorld = mgBall.transform.position;
                        mvstartPositionInWorld.z = _BallDefaltPos.z;
                    }
                    mfdx += Input.GetAxis("Mouse X");
                    mfdy += Input.GetAxis("Mouse Y");

                    if (mgBall != null)
                    {
                        mray = _UserCamera.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
                        if (Physics.Raycast(mray, out mhit))
                        {
                            if (mhit.collider.tag == "userarea")
                            {
                                // Subtracting the grab offset keeps the ball where it was relative
                                // to the finger.
                                mvDragPoint = mhit.point - mPosDifference;

                                mvDragPoint.x = Mathf.Clamp(mvDragPoint.x, _BallMinXValue, _BallMaxXValue);
                                // After clamping, a finger past a side limit keeps the ball on
                                // that limit, still following the drag forward.
                                if (mvDragPoint.x >= _BallMinXValue && mvDragPoint.x <= _BallMaxXValue)
                                {
                                    mgBall.transform.position = mvDragPoint;
                                }
                            }
                        }
                        // Example: with _BallDefaltPos.z at 0, the timer starts on the first frame
                        // the ball reaches z 0.1.
                        if (mgBall.transform.position.z >= (_BallDefaltPos.z + mffirstBoundry) && mbisFirstTime)
                        {
                            mftimeBeforeThrow = Time.time;
                            mbisFirstTime = false;
                        }
                    }
                    // Pushing past the forward depth throws without a release; the return skips
                    // the release check for this frame.
                    if (mgBall.transform.position.z > _BallforwardDepthValue)
                    {
                        mInputStatus = geInputStatus.Throw;
                        SetInputStatusCondition();
                        return;
                    }
                }
                if (Input.GetMouseButtonUp(0))
                {
                    // A release past the boundary throws; otherwise the ball goes back to its
                    // default y and z at its current x, and the camera follows sideways to that x.
                    if (mgBall.transform.position.z >= (_BallDefaltPos.z + mffirstBoundry))
                    {
                        mInputStatus = geInputStatus.Throw;
                        SetInputStatusCondition();
                    }
                    else
                    {
                        mvcameraTargetPosition = _UserCamera.position;
                        mvcameraTargetPosition.x = mgBall.transform.position.x;
                        mvballTargetPos = mgBall.transform.position;
                        mvballTargetPos.z = _BallDefaltPos.z;
                        mvballTargetPos.y = _BallDefaltPos.y;

                        // cameraFollow is entered without SetInputStatusCondition, so the
                        // colliders stay as set for hold until idle is restored.
                        mInputStatus = geInputStatus.cameraFollow;

                    }
                }
                break;
            case geInputStatus.tapOnhole:
                if (Input.GetMouseButtonDown(0))
                {
                    mray = _UserCamera.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
                    if (Physics.Raycast(mray, out mhit))
                    {
                        // Only a hit tagged hole arms the throw: the press records the target and
                        // the release fires.
                        if (mhit.collider.tag == "hole")
                        {
                            mbistapped = true;
                            mvTapPosition = mhit.collider.transform.position;
                            // The heading points at the hole, but its y is replaced by that of the
                            // unit vector from _BallDefaltPos to _Breaker, and the vector is then
                            // renormalized.
                            mvballThrowDir = (mvTapPosition - mgBall.transform.position).normalized;
                            mvPlaneForward = (_Breaker.position - _BallDefaltPos).normalized;
                            mvballThrowDir.y = mvPlaneForward.y;
                            mvballThrowDir = mvballThrowDir.normalized;

                            _gameManager.SetTapPosition(mhit.collider.transform.position);
                        }
                    }
                }
                if (Input.GetMouseButtonUp(0))
                {
                    if (mbistapped)
                    {
                        mbistapped = false;
                        _UserArea.GetComponent<Collider>().enabled = true;
                        mgBall.GetComponent<Collider>().enabled = true;
                        mgBall.GetComponent<Rigidbody>().isKinematic = false;
                        mgBall.GetComponent<Rigidbody>().useGravity = true;
                        // The ball gets its velocity directly rather than a force; the magnitude
                        // comes from GameManager.ProjectileSpeed for the hole position.
                        float vel = _gameManager.ProjectileSpeed(mvTapPosition, mgBall.transform, false);
                        mgBall.GetComponent<Rigidbody>().velocity = vel * mvballThrowDir;
                        // The state jumps straight to afterThrow, skipping the Throw case and its
                        // force.
                        mInputStatus = geInputStatus.afterThrow;
                        PopupManger.instance.CleareList();
                        AudioManager.instance.BallThrowingEvent();
                        if (PowerUpScreen.instance != null)
                            PowerUpScreen.instance.SetExitState();
                        AddBallRallSound(mgBall);
                    }
                }

                break;
            case geInputStatus.Throw:
                // Elapsed time is scaled by 5 and the drag length divided by it; the ratio is
                // clamped to 10..100 and mapped linearly to a force of 10..35. Example: a drag of
                // 6 over 0.2 s gives 6 / 1 = 6, clamped to 10, so force 10 and a push of 70; a
                // drag of 55 over 0.2 s gives force 45 * 25 / 90 + 10 = 22.5 and a push of 157.5.
                float timeAfterThrow = (5f) * (Time.time - mftimeBeforeThrow);
                float dragLength = Mathf.Sqrt((mfdx * mfdx) + (mfdy * mfdy));
                float ratio = dragLength / timeAfterThrow;
                // The direction runs from the last rest point of the drag to the ball's current
                // position.
                mvballThrowDir = (mgBall.transform.position - mvstartPositionInWorld).normalized;
                if (ratio < 10f)
                {
                    ratio = 10f;
                }
                if (ratio > 100)
                {
                    ratio = 100;
                }
                float force = ((ratio - 10f) * (25 / 90f)) + 10;
                mgBall.GetComponent<Rigidbody>().AddForce(7f * force * mvballThrowDir);
                mbisThrown = true;
                // The Throw case runs for one frame only; afterThrow does nothing until a state is
                // set from outside, for example through SetInputStatus.
                mInputStatus = geInputStatus.afterThrow;
                PopupManger.instance.CleareList();
                AudioManager.instance.BallThrowingEvent();
                if (PowerUpScreen.instance != null)
                    PowerUpScreen.instance.SetExitState();
                AddBallRallSound(mgBall);
                break;
            case geInputStatus.afterThrow:
                break;
            case geInputStatus.resetCamera:
                // The ease ends once both are approximately on the target: euler angles read back
                // from the rotation carry a small float error, so exact equality may never hold.
                if (_UserCamera.position != _CamDefaultPosition || _UserCamera.eulerAngles != mvcamDefaultRotation)
                {
                    // The camera moves at 3 units per second and its euler angles at 3 degrees per
                    // second.
                    _UserCamera.position = Vector3.MoveTowards(_UserCamera.position, _CamDefaultPosition, 3 * Time.deltaTime);
                    _UserCamera.eulerAngles = Vector3.MoveTowards(_UserCamera.eulerAngles, mvcamDefaultRotation, 3 * Time.deltaTime);
                }
                else
                {
                    // Setting none first keeps this branch from running again while the ball
                    // slides to its default position; control is reactivated only when it arrives.
                    mInputStatus = geInputStatus.none;
                    _gameManager.BallGenerartor();

                    StartCoroutine(SetBallPos(_BallDefaltPos, true));
                }
                break;
            case geInputStatus.cameraFollow:
                // Exact Equals can end the follow because MoveTowards returns the target itself
                // once it is within a step; both move at 2 units per second.
                if (!_UserCamera.position.Equals(mvcameraTargetPosition) || !mgBall.transform.position.Equals(mvballTargetPos))
                {
                    _UserCamera.position = Vector3.MoveTowards(_UserCamera.position,
                        mvcameraTargetPosition, 2 * Time.deltaTime);
                    mgBall.transform.position = Vector3.MoveTowards(mgBall.transform.position,
                        mvballTargetPos, 2 * Time.deltaTime);
                }
                else
                {
                    mInputStatus = geInputStatus.idle;
                    SetInputStatusCondition();
                }
                break;
        }
    }

    /// <summary>
    /// Only stores the state; unlike ActivateControl it does not call SetInputStatusCondition, so
    /// colliders and physics stay as they were.
    /// </summary>
    public void SetInputStatus(geInputStatus pinputType)
    {
        mInputStatus = pinputType;
    }

    public geInputStatus GetInputStatus()
    {
        return mInputStatus;
    }

    public GameObject GetBall()
    {
        return mgBall;
    }

    public GameObject GetSplitedBall1()
    {
        return mgSplitedBall1;
    }

    public GameObject GetSplitedBall2()
    {
        return mgSplitedBall2;
    }

    /// <summary>
    /// The text objects are created once and reused, but each call adds them to
    /// EventManager.ActiveObjects again.
    /// </summary>
    public void CreateScoreText()
    {
        if (mRemainingBallText == null)
        {
            mRemainingBallText = Instantiate(_RemainingBallText);
        }
        EventManager.ActiveObjects.Add(mRemainingBallText);
        if (mScoreText == null)
        {
            mScoreText = Instantiate(_ScoreText);
        }
        EventManager.ActiveObjects.Add(mScoreText);

        AssignTextValue();
    }

    public void AssignTextValue()
    {
        // Returns without change until CreateScoreText has built both objects.
        if (mRemainingBallText == null || mScoreText == null)
        {
            return;
        }
        // Each value is written to the root TextMesh and to the TextMesh of its first child.
        mRemainingBallText.GetComponent<TextMesh>().text = GameManager.instance.GetRemainingBall().ToString();
        mRemainingBallText.transform.GetChild(0).GetComponent<TextMesh>().text = GameManager.instance.GetRemainingBall().ToString();
        mScoreText.GetComponent<TextMesh>().text = ScoreManager.GetInsTnce().GetTotalScore().ToString();
        mScoreText.transform.GetChild(0).GetComponent<TextMesh>().text = ScoreManager.GetInsTnce().GetTotalScore().ToString();
    }

    /// <summary>
    /// Replaces the score text with any string; the next AssignTextValue writes the score back.
    /// </summary>
    public void AssignDisplayValue(string pstrTextToShow)
    {
        if (mScoreText == null)
        {
            return;
        }

        mScoreText.GetComponent<TextMesh>().text = pstrTextToShow;
    }

    /// <summary>
    /// Each step is (distance + 0.01) * 20 * deltaTime, so the ball slows as it nears the target
    /// but never drops below 0.2 units per second, and MoveTowards lands exactly on it. Example: at
    /// distance 1 with deltaTime 0.02 the step is 0.404. Nothing happens when there is no ball.
    /// </summary>
    public IEnumerator SetBallPos(Vector3 pvBallTargetPos, bool pbIsActivateControl)
    {
        if (mgBall != null)
        {
            while (mgBall.transform.position != pvBallTargetPos)
            {
                mgBall.transform.position = Vector3.MoveTowards(mgBall.transform.position,
                   pvBallTargetPos, ((mgBall.transform.position - pvBallTargetPos).magnitude + 0.01f) * 20f * Time.deltaTime);
                // The loop test uses Vector3 !=, which treats positions within a tiny distance as
                // equal.
                yield return new WaitForEndOfFrame();
            }
            if (pbIsActivateControl)
            {
                ActivateControl();
            }
        }
    }

    /// <summary>
    /// PlayerPrefs.GetInt returns 0 for a missing SFX key, so the looped sound plays by default;
    /// otherwise the clip is attached but left paused, and Resume can later play it.
    /// </summary>
    public void AddBallRallSound(GameObject pBall)
    {
        if (pBall == null)
            return;
        if (PlayerPrefs.GetInt("SFX") == 0)
        {
            if (pBall.GetComponent<AudioSource>() == null)
                pBall.AddComponent<AudioSource>();
            pBall.GetComponent<AudioSource>().clip = _BallRallSound;
            pBall.GetComponent<AudioSource>().Play();
            pBall.GetComponent<AudioSource>().loop = true;
        }
        else
        {
            if (pBall.GetComponent<AudioSource>() == null)
                pBall.AddComponent<AudioSource>();
            pBall.GetComponent<AudioSource>().clip = _BallRallSound;
            pBall.GetComponent<AudioSource>().Pause();
            pBall.GetComponent<AudioSource>().loop = true;
        }
    }
}
