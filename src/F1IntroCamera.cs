/*
 * Plays an intro camera move, then hands over to a camera rig. Update eases the camera from its
 * starting pose to finishPosition and finishRotation over duration seconds, with each shaped by
 * its own curve. Once timer passes duration, the fade plays in reverse. After the fade's duration,
 * OtherFade switches on the rig, disables this camera and listener, and fades forward. One second
 * later the gameplay UI is allowed to pause.
 */
using UnityEngine;

public class F1IntroCamera : MonoBehaviour
{
    public float duration;

    [Header("Finish")]
    public Vector3 finishPosition;
    public Vector3 finishRotation;
    public AnimationCurve positionCurve;
    public AnimationCurve rotationCurve;

    Vector3 initPosition;
    Quaternion initRotation;
    Quaternion finishRotationQuaternion;
    bool canWork;
    float timer;

    AudioListener listener;
    Camera cam;

    GameplayUIManager uiManager;

    public TweenAlpha fade;
    public GameObject cameraRig;

    void Start ()
    {
        uiManager = FindObjectOfType<GameplayUIManager>();
        cam = GetComponent<Camera>();
        listener = GetComponent<AudioListener>();

		initPosition = transform.position;
		initRotation = transform.rotation;

        canWork = true;
        timer = 0;

        finishRotationQuaternion = Quaternion.Euler(finishRotation);
	}

	void Update () {
        if (canWork)
        {
            if(timer <= duration)
            {
                // timer / duration runs from 0 to 1 and is the curve input; for example, 1.5 s
                // into a 3 s move samples both curves at 0.5.
                transform.position = Vector3.Lerp(initPosition, finishPosition, positionCurve.Evaluate(timer / duration));
                transform.rotation = Quaternion.Lerp(initRotation, finishRotationQuaternion, rotationCurve.Evaluate(timer / duration));

                timer += Time.deltaTime;
            }
            else
            {
                canWork = false;
                EnableCameraRig();
            }
        }
	}

    void EnableCameraRig()
    {
        fade.PlayReverse();
        Invoke("OtherFade", fade.duration);
    }

    void OtherFade()
    {
        cameraRig.SetActive(true);
        listener.enabled = false;
        cam.enabled = false;

        fade.PlayForward();
        Invoke("CanPause", 1);
    }

    void CanPause()
    {
        uiManager.canPause = true;
    }
}
