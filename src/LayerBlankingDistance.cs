/*
 * Turns a 0..1 slider value into one cull distance for all 32 camera layers. For example, value
 * 0.4 with maxDistance 500 gives 200.
 */
using UnityEngine;

// 主摄像机上：按暂停菜单的滑条(0..1)设置各层的剔除距离
public class LayerBlankingDistance : MonoBehaviour
{
	public static LayerBlankingDistance ints;

	public float maxDistance = 500f;

	private void Awake()
	{
		LayerBlankingDistance.ints = this;
	}

	public void CameraIndex(float value)
	{
		Camera camera = base.GetComponent<Camera>();
		if (camera == null)
		{
			return;
		}
		float[] distances = new float[32];
		for (int i = 0; i < distances.Length; i++)
		{
			// The floor of 1 keeps a slider at 0 from setting 0, which Unity reads as "use the far
			// clip plane".
			distances[i] = Mathf.Max(value * this.maxDistance, 1f);
		}
		camera.layerCullDistances = distances;
	}
}
