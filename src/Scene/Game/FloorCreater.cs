/*
 * Builds the course in batches from the stage's floor segments, placing tiles under FloorContainer
 * in a zigzag. Awake parses the stage and sets the step size. Each CreateFloor call consumes whole
 * segments until a tile quota is met, then removes them from the list. A goal tile is placed after
 * the last segment. Position and direction fields persist between calls, so each batch continues
 * where the previous one ended.
 */
using UnityEngine;
using System.Collections.Generic;
using ZigZagNyampoo.Manager;
using ZigZagNyampoo.Scene.Game.Data;
using Belravio.Util;

namespace ZigZagNyampoo.Scene.Game
{
    public class FloorCreater : MonoBehaviour
    {
        private const int MaxCreateFloorCount = 40;

        public GameObject FloorContainer;
        public GameObject FloorNormal;
        public GameObject FloorSlow;
        public GameObject FloorFlast;
        public GameObject FloorRandom;
        public GameObject FloorGoal;

        private List<FloorData> floors;
        private float additionX;
        private float additionZ;
        private float positionX;
        private float positionZ;
        private int courseControl;

        void Awake()
        {
            floors = JSONParser.ParseStage();
            // Each tile steps half of the Normal prefab's x-z diagonal in both x and z; with a
            // scale of 1 by 1, that is about 0.707 per axis.
            float addUnit = Mathf.Sqrt(Mathf.Pow(FloorNormal.transform.localScale.x, 2) + Mathf.Pow(FloorNormal.transform.localScale.z, 2));
            additionX = addUnit * 0.5f;
            additionZ = addUnit * 0.5f;
            positionX = 0;
            positionZ = 0;
            // Starts at -1 because it is flipped before each segment, so the first segment runs
            // toward +x.
            courseControl = -1;
        }

        public int CreateFloor(bool first)
        {
            Log.D("Create Floor");
            
            // Once every segment has been consumed, later calls create nothing and return 0.
            if (floors.Count == 0)
            {
                return 0;
            }

            int floorKindCount = 0;
            int floorCount = 0;
            int createCount = MaxCreateFloorCount;
            // The first batch allows 80 tiles instead of 40 and adds one to the returned total.
            if (first)
            {
                floorCount++;
                createCount *= 2;
            }

            foreach(FloorData floorData in floors)
            {
                // Direction alternates per segment, not per tile, which makes the zigzag; it keeps
                // alternating across calls because courseControl persists.
                courseControl *= -1;
                GameObject clone = null;

                switch (floorData.Type)
                {
                    case FloorType.Normal:
                        clone = FloorNormal;
                        break;
                    case FloorType.Fast:
                        clone = FloorFlast;
                        break;
                    case FloorType.Slow:
                        clone = FloorSlow;
                        break;
                    case FloorType.Random:
                        clone = FloorRandom;
                        break;
                    default:
                        break;
                }

                for (int i = 0; i < floorData.Unit; i++)
                {
                    positionX += additionX * courseControl;
                    positionZ += additionZ;
                    GameObject instance = Instantiate(clone);
                    instance.transform.parent = FloorContainer.transform;
                    instance.transform.localPosition = new Vector3(positionX, 0.0f, positionZ);

                    GameObject disableMesh;
                    if (courseControl == 1)
                    {
                        disableMesh = instance.transform.FindChild("Left").gameObject;
                    }
                    else
                    {
                        disableMesh = instance.transform.FindChild("Right").gameObject;
                        var oldRotation = instance.transform.FindChild("Top").localRotation.eulerAngles;
                        instance.transform.FindChild("Top").localRotation = Quaternion.Euler (oldRotation.x, 270f, oldRotation.z);
                    }
                    disableMesh.SetActive(false);

                    if (first)
                    {
                        instance.transform.FindChild("BackLeft").gameObject.SetActive(true);
                        instance.transform.FindChild("BackRight").gameObject.SetActive(true);
                    }
                }
                floorKindCount++;
                floorCount += floorData.Unit;

                // The quota is checked only after a whole segment, so a batch can overshoot: with
                // three segments of 15 units and a quota of 40, all 45 tiles are created.
                if (floorCount >= createCount)
                {
                    break;
                }
            }

            // This is true only when the batch reached the end of the list. The goal sits one more
            // step along the last direction, and its z reduces to positionZ plus half the goal
            // prefab's diagonal.
            if (floorKindCount == floors.Count)
            {
                GameObject instance = Instantiate(FloorGoal);
                float addUnit = Mathf.Sqrt(Mathf.Pow(FloorGoal.transform.localScale.x, 2) + Mathf.Pow(FloorGoal.transform.localScale.z, 2));
                instance.transform.parent = FloorContainer.transform;
                instance.transform.localPosition = new Vector3(positionX + (additionX * courseControl), 0.0f, positionZ + additionZ + (addUnit * 0.5f - additionZ));

                if (courseControl == 1)
                {
                    var oldRotation = instance.transform.FindChild("Top").localRotation.eulerAngles;
                    instance.transform.FindChild("Top").localRotation = Quaternion.Euler (oldRotation.x, 180f, oldRotation.z);
                }
                floorCount++;
				Log.D("Created Goal Floor!");
            }

            // Removing the consumed segments lets the next call resume at the following segment.
            floors.RemoveRange(0, floorKindCount);
            Log.D ("Created Floor Count: " + floorCount);
            return floorCount;
        }
    }
}
