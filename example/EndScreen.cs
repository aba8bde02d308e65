using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The end scene: the final cash counted up with the bought items, the best life and the name asked once.
/// </summary>
public static class EndScreen
{
    public static void Build(GameObject p_root)
    {
        GameObject camera = new GameObject("Main Camera");
        camera.transform.SetParent(p_root.transform, false);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraSizeChanger>();

        GameObject canvas = Kit.Node("Canvas", p_root.transform);
        Transform canvasTransform = canvas.transform;

        GameObject score = Kit.Node("Score", canvasTransform);
        score.AddComponent<AudioSource>();
        displayScore display = score.AddComponent<displayScore>();
        Kit.Set(display, "m_canvas", canvasTransform);

        display.scoreTextGUI = Kit.Text("FinalCash", canvasTransform);
        display.bestScoreTextGUI = Kit.Text("BestScore", canvasTransform);
        display.newBestScoreAnimation = Kit.Node("NewBestScore", canvasTransform);
        Kit.Term("NewBestScoreLabel", display.newBestScoreAnimation.transform, "End/NewBestLife");
        display.m_randomQuote = Kit.Text("Quote", canvasTransform);
        display.MoneyQuotes = new LocalizedString[] { "End/Quote1", "End/Quote2", "End/Quote3", "End/Quote4" };
        Button tapToGoNext = Kit.Button("TapToGoNext", canvasTransform, display.QuitGame);
        Kit.Term("TapToGoNextLabel", tapToGoNext.transform, "End/TapToContinue");
        display.tapToGoNext = tapToGoNext.gameObject;

        GameObject usernamePanel = Kit.Node("UsernamePanel", canvasTransform, false);
        Kit.Term("UsernameLabel", usernamePanel.transform, "End/EnterName");
        Kit.Set(display, "m_usernamePanel", usernamePanel);
        Kit.Set(display, "m_inputField", Kit.Node<InputField>("UsernameInput", usernamePanel.transform));
        Button ok = Kit.Button("OK", usernamePanel.transform, display.SetUserName);
        Kit.Text("OKLabel", ok.transform, "OK");

        display.FallingItem = EngineHost.Prefab("FallingItem", p_item => p_item.AddComponent<SpriteRenderer>());
        display.spawnValues = new Vector2(2, 6);
        display.FallingItemUI = EngineHost.Prefab("FallingItemUI", p_item =>
        {
            p_item.AddComponent<Image>();
            p_item.AddComponent<Rigidbody2D>();
        }, typeof(RectTransform));
        display.spawnValuesUI = new Vector2(200, 300);
    }
}
