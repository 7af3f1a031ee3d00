// Scene "store", which MainHandler.StartGame loads through the loading screen: a camera, the MainScreen
// object, a canvas with its title and the stage map that the kept menu (its UI stays above) reads and drags.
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
        MenuScene.StageMap();
    }
}
