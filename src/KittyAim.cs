/*
 * Turns pointer input into aim data for the kitty's bow. Pointer down starts tracking, Update
 * recomputes the aim every frame while the pointer is held, and pointer up finishes it; each step
 * hands the shared AimData to KittyAimGraphics. The fire point is a Spine bone's world position.
 * The aim point is the pointer position in aimStartTransform's local space, with its angle clamped
 * to half of maxRotationAngle on either side. Input and per-frame work are skipped while the
 * Common time-scale layer is zero.
 */
using UnityEngine;
using Spine.Unity;
using Spine;
using Assets.Scripts.Utils.ExtensionMethods;

[RequireComponent(typeof(KittyAimGraphics))]
public class KittyAim : ExtendedBehaviour
{
    public class AimData
	{
		public Vector3 AimPoint;
		public Vector3 FirePoint;
		public Vector3 Direction;

		/// <summary>
		/// AimPoint is stored relative to FirePoint, so adding the two gives the world-space
		/// target.
		/// </summary>
		public Vector3 WorldAimPoint
		{
			get { return FirePoint + AimPoint; }
		}

		public float Angle
		{
			get { return Direction.ToAngle360(Vector2.up); }
		}

		public float Distance
		{
			get { return Vector3.Distance(WorldAimPoint, FirePoint); }
		}
	}

    [SerializeField]
	private SkeletonAnimation kittySkeleton;

	[SpineBone(dataField: "skeletonAnimation")]
	[SerializeField]
	private string bowBoneName;

	[SerializeField]
	private Camera camera;

	[SerializeField]
	private Transform aimStartTransform;

	[SerializeField]
	private float maxRotationAngle;

	KittyAimGraphics aimGraphics;
    bool isPointerDown;

    /// <summary>
    /// A single instance is reused and returned by GetAimData, so any caller holding it sees later
    /// updates.
    /// </summary>
    AimData aimData = new AimData();

    Bone bowBone;

    void Awake()
    {
        aimGraphics = GetComponent<KittyAimGraphics>();
        isPointerDown = false;

        Game.InputHandler.OnDownSignal.Listen(OnPointerDown);
        Game.InputHandler.OnUpSignal.Listen(OnPointerUp);
        bowBone = kittySkeleton.Skeleton.FindBone(bowBoneName);
        aimData.FirePoint = bowBone.GetWorldPosition(aimStartTransform);
    }

	public void FakeAim(Vector2 direction)
	{
		CalculateAimDataByDirection(direction);
        aimGraphics.OnPointerMove(aimData);
	}

	public void OnPointerDown(Vector3 v)
	{
        if (Game.TimeScale.GetScale(TimeScaleLayer.Common) == 0)
            return; 
        
		isPointerDown = true;

        CalculateAimData();
        aimGraphics.OnPointerDown(aimData);
	}

	public void OnPointerUp(Vector3 v)
	{
        if (Game.TimeScale.GetScale(TimeScaleLayer.Common) == 0)
            return;

        isPointerDown = false;

        CalculateAimData();
        aimGraphics.OnPointerUp(aimData);
	}

	void Update()
	{
        if (Game.TimeScale.GetScale(TimeScaleLayer.Common) == 0)
            return; 

		if (isPointerDown)
		{
			CalculateAimData();
			aimGraphics.OnPointerMove(aimData);
		}
	}

	void CalculateAimData()
	{
        aimData.FirePoint = bowBone.GetWorldPosition(aimStartTransform);
        aimData.AimPoint = GetAimPoint();
		aimData.Direction = aimData.AimPoint.normalized;
	}

    void CalculateAimDataByDirection(Vector2 direction)
    {
        aimData.FirePoint = bowBone.GetWorldPosition(aimStartTransform);
        aimData.AimPoint = aimData.FirePoint.magnitude * direction;
        aimData.Direction = aimData.AimPoint.normalized;
    }

	Vector2 GetAimPoint()
	{
		return GetAimPoint(camera.ScreenToWorldPoint(Input.mousePosition));
	}

	Vector2 GetAimPoint(Vector3 position)
	{
		// Z is dropped so the angle and distance are measured in the 2D plane of the aim
		// transform.
		Vector3 dir = aimStartTransform.InverseTransformPoint(position).WithZ(0);
		float dist = dir.magnitude;
		float angle = dir.ToAngleNegative180(Vector2.up);

		// Example: with maxRotationAngle 120, an angle of -75 is clamped to -60 and an angle of 40
		// is kept. The distance is kept either way.
		if (Mathf.Abs(angle) > (maxRotationAngle / 2f))
		{
			angle = (maxRotationAngle / 2f) * Mathf.Sign(angle);
		}

		return angle.ToDirection(Vector3.up) * dist;
	}

	public AimData GetAimData()
	{
		return aimData;
	}

	public Vector2 GetBowDir()
	{
		return aimGraphics.GetDir();
	}
}
