// The map skin of the current scene (ItemSkin, Map).
public static class SceneChanger
{
    public static int index;
}
