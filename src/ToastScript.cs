/*
 * Sets the toast's picture and message only; whether the panel is active is not changed here.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToastScript : MonoBehaviour
{
    public Image ToastImage;
    public Text ToastText;

    public void SetPanelUI(Sprite sprite, string message)
    {
        ToastImage.sprite = sprite;
        ToastText.text = message;
    }
}
