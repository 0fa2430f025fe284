/*
 * Draws two bow strings with one LineRenderer. Each string runs between its first and ninth marker
 * objects, and recursive halving fills the positions in between. The first string uses indices 0
 * to 8 and the second uses 9 to 17, so the renderer needs at least 18 positions.
 */
using UnityEngine;

public class StringManager : MonoBehaviour
{
    public GameObject[] pointGameObjects1, pointGameObjects2;
    private LineRenderer bowString;
    private void Start()
    {
        bowString = GetComponent<LineRenderer>();
        
        // Draws the strings once at start. OnDrag has to be called again whenever the markers
        // move.
        OnDrag();
    }
    internal void OnDrag()
    {
        GetMidPoint(pointGameObjects1[0].transform.position, pointGameObjects1[8].transform.position, 7, 0, 8);
        // Midpoint indices truncate downward, so the recursion never reaches the end indices 8 and 17.
        bowString.SetPosition(8, pointGameObjects1[8].transform.position);
        GetMidPoint(pointGameObjects2[0].transform.position, pointGameObjects2[8].transform.position, 7, 9, 17);
        bowString.SetPosition(17, pointGameObjects2[8].transform.position);
    }
    //Function to draw the bow using Linerenderer
    void GetMidPoint(Vector3 start, Vector3 end, int points, int startPoints, int endPoint)
    {
        if (points == 0) return;
        float midX = (start.x + end.x) / 2;
        float midy = (start.y + end.y) / 2;
        // The integer division runs before RoundToInt. For example, (0+8)/2 gives 4, then (4+8)/2
        // gives 6.
        int midPoint = Mathf.RoundToInt((startPoints + endPoint) / 2);
        // Midpoints are placed at z = 0, while the end positions keep their marker's z.
        bowString.SetPosition(midPoint, new Vector3(midX, midy, 0));
        points--;
        GetMidPoint(start, new Vector3(midX, midy, 0), points, startPoints, midPoint);
        GetMidPoint(new Vector3(midX, midy, 0), end, points, midPoint, endPoint);
    }
}
