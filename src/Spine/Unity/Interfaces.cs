/*
 * Declares the interfaces that Spine Unity components expose for their skeleton, data asset,
 * renderer and animation state. It also declares the buffer struct and the delegates used for mesh
 * generation and bone update callbacks.
 */
namespace Spine.Unity
{
	public interface IAnimationStateComponent
	{
		AnimationState AnimationState { get; }
	}

	public interface IHasSkeletonComponent
	{
		ISkeletonComponent SkeletonComponent { get; }
	}

	public interface IHasSkeletonDataAsset
	{
		SkeletonDataAsset SkeletonDataAsset { get; }
	}

	public interface IHasSkeletonRenderer
	{
		SkeletonRenderer SkeletonRenderer { get; }
	}

	public interface ISkeletonAnimation
	{
		event UpdateBonesDelegate UpdateLocal;
		event UpdateBonesDelegate UpdateWorld;
		event UpdateBonesDelegate UpdateComplete;
		Skeleton Skeleton { get; }
	}

	public interface ISkeletonComponent
	{
		SkeletonDataAsset SkeletonDataAsset { get; }
		Skeleton Skeleton { get; }
	}

	/// <summary>
	/// MeshGeneratorDelegate receives this struct by value. A handler that changes vertexCount
	/// changes only its own copy, but writes into the arrays reach the shared buffers.
	/// </summary>
	public struct MeshGeneratorBuffers
	{
		public int vertexCount;
		public UnityEngine.Vector3[] vertexBuffer;
		public UnityEngine.Vector2[] uvBuffer;
		public UnityEngine.Color32[] colorBuffer;
		public MeshGenerator meshGenerator;
	}

	public delegate void MeshGeneratorDelegate(MeshGeneratorBuffers buffers);
	public delegate void UpdateBonesDelegate(ISkeletonAnimation animated);
}
