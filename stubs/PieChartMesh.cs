// Stand-in for the PieChartMesh component: keeps the chart's values, segment count, delay, radius and materials; the renderer is a stand-in, so nothing is drawn.
using UnityEngine;

public class PieChartMesh : MonoBehaviour
{
	public float[] data;
	public int segments;
	public float delay;
	public float radius;
	public Material[] materials;

	public void Init(float[] data, int segments, float delay, float radius, Material[] materials)
	{
		this.data = data == null ? null : (float[])data.Clone();
		this.segments = segments;
		this.delay = delay;
		this.radius = radius;
		this.materials = materials;
	}

	public void Draw(float[] data)
	{
		this.data = data == null ? null : (float[])data.Clone();
	}
}
