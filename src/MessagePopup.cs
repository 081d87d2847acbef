using HyperCasual;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A toast: ShowMessage puts the text in its Text and shows itself.
/// </summary>
public class MessagePopup : SingletonMonoBehaviour<MessagePopup> {
    [SerializeField] Text messageText;

    public void ShowMessage(string text) {
        messageText.text = text;
        gameObject.SetActive(true);
    }
}
