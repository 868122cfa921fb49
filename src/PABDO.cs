/*
 * A serializable pair of world positions, the start and end of one PointAtoB route; printData logs
 * both as errors.
 */
using UnityEngine;

[System.Serializable]
public class PABDO
{
    [SerializeField]
    public Vector3 startPos;
    [SerializeField]
    public Vector3 endPos;

    public PABDO(Vector3 pStartPos, Vector3 pEndPos)
    {
        startPos = pStartPos;
        endPos = pEndPos;
    }

    public void printData()
    {
        Debug.LogError("Start : " + startPos);
        Debug.LogError("End : " + endPos);
    }
}
