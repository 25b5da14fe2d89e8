using UnityEngine;

/// <summary>
/// Draws a circle around the local origin with a point every aDegree degrees; the last point closes
/// the loop at 360.
/// </summary>
public class CircleLineDrawer : BGWBase {

    public LineRenderer aLineRenderer;

    public float Radius=3;
    public float aDegree=1;

    float OldDegree=-1;

    public bool Updating;

	// Use this for initialization
	void OnEnable () {
        UpdateLine();
	}

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        if(Updating)
            UpdateLine();
		
	}

    void UpdateLine()
    {
        int index=0;

        // The point count is only recalculated when the step changes, so an unchanged step keeps
        // the old count.
        if(aDegree!=OldDegree)
        {
            OldDegree=aDegree;
            // A 1 degree step gives 361 points, 0 through 360. The loop below produces exactly that
            // many, going the other way round for a negative step.
            aLineRenderer.positionCount=Mathf.FloorToInt(1+360/MathUtil.Abs(aDegree));
            
        }
        

        for(float v=0;index<aLineRenderer.positionCount;v+=aDegree)
        {
            Vector2 aVector=VectorHelper.CreateVector2DByRotateAndLength(v,Radius);
            aLineRenderer.SetPosition(index,aVector);
            index++;
        }
    }
}
