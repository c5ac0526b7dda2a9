/*
 * Singleton that moves the gameplay camera. While focus is on, each physics step eases
 * GamePlayCamera toward a point near Target and turns it to look at Target plus LookAtOffset.
 * While focus is off, the OrbitCamera and wall protector take over. GameManager calls Init after
 * every Awake, so the UI and game references, the saved local camera position and the default
 * speeds exist before Focus or Drive run. CustomizationManager enters focus with its own speeds
 * and leaves through FocusThis(false, null), which restores the defaults.
 */
using UnityEngine;

/// <summary>
/// Contains and Manages Cameras Movements and References Camera Behaviours.
/// </summary>
public class CameraManager : MonoBehaviour
{
    static CameraManager _Instance; //< Singelton Reference >//
    public static CameraManager Instance { get { return _Instance; } }

    [Header("<-----Target---->")]
    public Transform Target;
    public Vector3 FollowOffset, LookAtOffset;

    [Header("<-----Cameras---->")]
    public float MoveSpeed = 7, RotationSpeed = 15;
    /// <summary>
    /// Overwritten in Init with the inspector's MoveSpeed and RotationSpeed; FocusThis puts these
    /// back after custom speeds were used.
    /// </summary>
    private float DefaultCameraMoveSpeed = 7;
    private float DefaultCameraRotationSpeed = 15;
    /// <summary>
    /// Saved in Init and restored when focus ends, undoing the drift that CameraMovement leaves on
    /// the camera's local position.
    /// </summary>
    private Vector3 GamePlayCameraLocalPosition;

    public OrbitCamera MainCamera;
    public CameraWallProtector WallProtector;
    public Camera GamePlayCamera;
    public RCC_Camera CarCamera;
    RCC_ProtectCameraFromWallClip CarWallProtector;
    bool focus;


    //Private Members.
    UIManager UI;
    GameManager gameManager;

    //Awake Is Called When Object Instantiate For The First Time 
    void Awake()
    {
        if (!_Instance) _Instance = this;
    }

    //Called at the Start of Script Execution.Initialize references.
    public void Init()
    {
        UI = UIManager.Instance;
        gameManager = GameManager.Instance;
        // Looked up on MainCamera's object; only Drive toggles it, turning it on while driving.
        CarWallProtector = MainCamera.GetComponent<RCC_ProtectCameraFromWallClip>();
        GamePlayCameraLocalPosition = GamePlayCamera.transform.localPosition;
        DefaultCameraMoveSpeed = MoveSpeed;
        DefaultCameraRotationSpeed = RotationSpeed;
    }

    private void FixedUpdate()
    {
        CameraMovement();
    }

    //Camera Movements.
    void CameraMovement()
    {
        // Without focus nothing moves here. With focus the goal is one unit ahead along
        // Target.forward plus FollowOffset, and each step closes Time.deltaTime * MoveSpeed of the
        // gap: with a 0.02 s step and MoveSpeed 5, 10% per step.
        if (!focus)
            return;

        //-->Camera's Position.
        GamePlayCamera.transform.position = Vector3.Lerp(GamePlayCamera.transform.position, Target.forward + Target.position + FollowOffset, Time.deltaTime * MoveSpeed);

        //-->Camera's LookAt And Rotation.
        Quaternion TargetRot = Quaternion.LookRotation(Target.position + LookAtOffset - GamePlayCamera.transform.position);
        // Rotation eases the same way, by Time.deltaTime * RotationSpeed of the remaining angle;
        // with RotationSpeed 3 and a 0.02 s step that is 6%.
        GamePlayCamera.transform.rotation = Quaternion.Slerp(GamePlayCamera.transform.rotation, TargetRot, Time.deltaTime * RotationSpeed);
    }

    public void SetCameraRotationAndPosition(Transform t)
    {
        // The local position and rotation of t are applied as MainCamera's world pose.
        MainCamera.transform.SetPositionAndRotation(t.localPosition, t.localRotation);
    }

    public void SetTarget(Transform t)
    {
        Target = t;
    }

    //Allows Camera To Focus On The Player Or Not.
    public void Focus(bool isFocus)
    {
        focus = isFocus;
        // MainCamera is snapped to the Player's pose whether focus turns on or off, so orbiting
        // resumes from the player.
        MainCamera.transform.SetPositionAndRotation(gameManager.Player.transform.position, gameManager.Player.transform.rotation);
        if (!isFocus)
        {
            GamePlayCamera.transform.localPosition = GamePlayCameraLocalPosition;
            GamePlayCamera.transform.rotation = Quaternion.identity;
        }
        // Orbit control and wall protection are off while focused and back on when unfocused.
        MainCamera.enabled = !isFocus;
        WallProtector.enabled = !isFocus;
        // Hides the on-screen controls and stops them receiving touches while focused.
        UI.Controls.alpha = isFocus ? 0 : 1;
        UI.Controls.blocksRaycasts = !isFocus;
    }

    public void FocusThis(bool focus, Transform target)
    {
        // This overload always returns to the default speeds.
        MoveSpeed = DefaultCameraMoveSpeed;
        RotationSpeed = DefaultCameraRotationSpeed;
        SetTarget(target);
        Focus(focus);
    }

    public void FocusThis(bool focus, Transform target, float movespeed, float rotationspeed)
    {
        // Custom speeds apply only when entering focus; leaving focus resets both speeds to their
        // defaults.
        if (focus)
        {
            MoveSpeed = movespeed;
            RotationSpeed = rotationspeed;
        }
        else
        {
            MoveSpeed = DefaultCameraMoveSpeed;
            RotationSpeed = DefaultCameraRotationSpeed;
        }
        SetTarget(target);
        Focus(focus);
    }

    public void Drive(bool isDrive)
    {

        // Leaving the car puts MainCamera's first child back at 1.5 units up.
        if (!isDrive)
            MainCamera.transform.GetChild(0).localPosition = new Vector3(0, 1.5f, 0);
        if (isDrive)
        {
           
            GamePlayCamera.transform.rotation = Quaternion.identity;
        }
        MainCamera.enabled = !isDrive;
        WallProtector.enabled = !isDrive;
        // The car camera's own wall protection is on only while driving, opposite to the orbit
        // protector.
        CarWallProtector.enabled = isDrive;
    }

}
