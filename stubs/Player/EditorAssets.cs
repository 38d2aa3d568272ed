// Stand-in for the Resources prefabs of the scenery components that no scene holds: Skin/Tree (ItemSkin), RoadMapData/0Road and RoadMapData/90Road (Map).
using UnityEngine;
using static Scenes;

public static class EditorAssets
{
    static readonly Vector2 N = new Vector2(0, 1), E = new Vector2(1, 0), S = new Vector2(0, -1), W = new Vector2(-1, 0);

    public static void Register()
    {
        // One tree skin for each map skin (SceneChanger.index 0..3), two models each.
        EngineHost.RegisterPrefab("Skin/Tree", () =>
        {
            ItemSkin skin = Add<ItemSkin>("Tree");
            skin.skinList = new ItemSkinMember[4];
            for (int i = 0; i < 4; i++)
            {
                skin.skinList[i] = new ItemSkinMember { skinName = "Map" + i, skinList = new[] { Obj("Tree" + i + "A"), Obj("Tree" + i + "B") } };
            }
            return skin.gameObject;
        });
        // Straight piece, unturned from the south edge to the north one: heading on, two ways round.
        EngineHost.RegisterPrefab("RoadMapData/0Road", () => Road("0Road",
            Data(N, 0, N, 180, N), Data(E, 90, E, 270, E), Data(S, 180, S, 0, S), Data(W, 270, W, 90, W)));
        // Corner piece, unturned from the south edge to the east one: a right or a left turn.
        EngineHost.RegisterPrefab("RoadMapData/90Road", () => Road("90Road",
            Data(N, 0, E, 90, W), Data(E, 90, S, 180, N), Data(S, 180, W, 270, E), Data(W, 270, N, 0, S)));
    }

    static GameObject Road(string name, params MapData[] data)
    {
        Map map = Add<Map>(name);
        map.mapDatas = data;
        return map.gameObject;
    }

    // Entering heading inMap, the piece turned by r1 or r2 leads out heading out1 or out2.
    static MapData Data(Vector2 inMap, float r1, Vector2 out1, float r2, Vector2 out2)
    {
        return new MapData { inMap = inMap, outRotate = new[] { r1, r2 }, outMap = new[] { out1, out2 } };
    }
}
