/*
 * Serialized text styling asset holding a word type, colour, scale and a text object name.
 */
using GARMERO.GameProgress;
using UnityEngine;
 [CreateAssetMenu(fileName = "WordData", menuName = "GARMEROFrame/EntityData/Word/normalWordData", order = 1)]
 public class WordData : ScriptDataBase
 {

     public WordType WordType_;
    public Color WordColor;
    public float Scale;
    public string TextObjectName = "Text";
    public enum WordType
    {
        /// <summary>
        /// Unity stores these as integers, so reordering them changes what existing assets select.
        /// </summary>
        Swing, Speed,
    }
}
