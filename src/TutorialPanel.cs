using HyperCasual;

/// <summary>
/// The tutorial: its TutorialMovement finger moves while the panel is shown. Closing it goes on
/// with the game without the tutorial.
/// </summary>
public class TutorialPanel : SingletonMonoBehaviour<TutorialPanel> {
    public void Show() {
        gameObject.SetActive(true);
    }

    public void OnClickClose() {
        gameObject.SetActive(false);
        TitleUI.Instance.startGame(true);
    }
}
