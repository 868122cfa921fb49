/*
 * Reads one level's route points from its child hierarchy. load finds Level_N, its PlayerPosition
 * and its Soldier, Vehicle and Copter groups, and savePoints rebuilds a fresh list for each group.
 * Awake always loads level 1.
 */
using System.Collections.Generic;
using UnityEngine;

public class PABLevelLoader : MonoBehaviour
{
    List<PABDO> SoldierPoints;
    List<PABDO> VehiclePoints;
    List<PABDO> AirPoints;

    private Transform currentPlayerPosition;
	// Use this for initialization
    void Awake()
    {
        load(1);
    }

    public void load(int levelPosition)
    {
        Transform level = transform.FindChild("Level_" + levelPosition);
        currentPlayerPosition = level.Find("PlayerPosition");
        Transform soldier = level.FindChild("Soldier");
        Transform vehicle = level.FindChild("Vehicle");
        Transform copter = level.FindChild("Copter");

        savePoints(soldier, ref SoldierPoints);
        savePoints(vehicle, ref VehiclePoints);
        savePoints(copter, ref AirPoints);
    }

    void savePoints(Transform type, ref List<PABDO> list)
    {
        Transform start = type.FindChild("Start");
        Transform end = type.FindChild("End");
        int count = start.childCount;
        list = new List<PABDO>();

        // Start and End children are paired by the names p1 to pN, counted from Start, so End
        // needs a matching child for each.
        for (int i = 0; i < count; i++)
        {
            Vector3 startPos = start.FindChild("p" + (i + 1)).position;
            Vector3 endPos = end.FindChild("p" + (i + 1)).position;

            PABDO obj = new PABDO(startPos, endPos);
            list.Add(obj);
        }
    }
}
