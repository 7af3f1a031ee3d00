// Scene "store", which MainHandler.StartGame loads through the loading screen: a camera, the MainScreen
// object and a canvas with the store's card strip. The menu UI (kept across loads) stays above it.
using UnityEngine;
using static SceneKit;

public static class StoreScene
{
    public static void Build()
    {
        MenuScene.MainCamera();
        Add<MainScreen>("MainScreen");
        Canvas("StoreCanvas");
        Label("StoreCanvas/Title", "store");
        MenuScene.StoreMenu("StoreCanvas/Store");
    }
}
