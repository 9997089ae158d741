/*
 * Turns the current stage's JSON resource into a list of floor segments. Each segment is a floor
 * type plus a unit count, which FloorCreater later expands into that many tiles.
 */
using System.Collections.Generic;
using UnityEngine;
using ZigZagNyampoo.Manager;
using Belravio.Util;
using LitJson;

namespace ZigZagNyampoo.Scene.Game.Data
{
    public class FloorData
    {
        public FloorType Type { get; private set; }

        public int Unit { get; private set; }

        public FloorData(FloorType type, int unit)
        {
            Type = type;
            Unit = unit;
        }
    }
    
    public static class JSONParser
    {
        public static List<FloorData> ParseStage()
        {
            // Loads StageJSON/stage_N for GameManager's stage N, e.g. StageJSON/stage_7; a missing
            // resource leaves jsonFile null.
            TextAsset jsonFile = Resources.Load("StageJSON/stage_" + Singleton<GameManager>.Instance.Stage) as TextAsset;
            JsonData jsonRoot = JsonMapper.ToObject(jsonFile.text);
            List<FloorData> list = new List<FloorData>();
            // The root must be a JSON array whose elements each carry integer type and unit
            // fields.
            for (var i = 0; i < jsonRoot.Count; i++)
            {
                JsonData jsonFloor = jsonRoot[i];
                list.Add(new FloorData(ConvertTypeJSON(jsonFloor), (int)jsonFloor["unit"]));
            }

            return list;
        }

        private static FloorType ConvertTypeJSON (JsonData floor)
        {
            int type = (int)floor["type"];
            switch (type)
            {
                case 0:
                    return FloorType.Normal;
                case 1:
                    return FloorType.Slow;
                case 2:
                    return FloorType.Fast;
                case 3:
                    return FloorType.Random;
                default:
                    return FloorType.Normal;
            }
        }
    }
}
