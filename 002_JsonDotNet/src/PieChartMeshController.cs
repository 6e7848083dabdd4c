/*
 * Adds a PieChartMesh at Start and draws it with two random values; pressing the A key draws a
 * fresh pair.
 */
using UnityEngine;

public class PieChartMeshController : MonoBehaviour
{
    PieChartMesh mPieChart;
    float[] mData;

    // Use this for initialization
    void Start()
    {
        mPieChart = gameObject.AddComponent<PieChartMesh>();

        if (mPieChart != null)
        {
            mPieChart.Init(mData, 40, 0, 2.5f, null);
            mData = GenerateRandomValues(2);
            mPieChart.Draw(mData);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown("a"))
        {
            mData = GenerateRandomValues(2);
            mPieChart.Draw(mData);
        }
    }

    /// <summary>
    /// Returns length floats drawn uniformly from 0 to 100.
    /// </summary>
    float[] GenerateRandomValues(int length)
    {
        float[] data = new float[length];

        for(int i = 0; i < length; ++i)
        {
            data[i] = Random.Range(0, 100f);
        }

        return data;
    }
}
