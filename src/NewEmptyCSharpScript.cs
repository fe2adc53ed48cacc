/*
 * Declares a class with no fields or methods, so it holds no state.
 */
using UnityEngine;

public class NewEmptyCSharpScript
{
}
