/*
 * Displays one key and value as a single key:value text line.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UI_RogueInfo:UI_Logic
{
    [SerializeField] private TMP_Text text;

    public void SetInfo(string key, string value)
    {
        text.text = key+":"+value;
    }
}
