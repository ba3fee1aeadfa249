/*
 * Empty WordData subtype that carries all of WordData's fields under a distinct type.
 */
using UnityEngine;

public class UIWordData : WordData
{
    
}
