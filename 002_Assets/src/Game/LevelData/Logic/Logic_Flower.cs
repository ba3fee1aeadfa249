/*
 * Subclass of Logic that adds no members or behavior of its own.
 */
using UnityEngine;

public class Logic_Flower : Logic
{
}
