/*
 * Has no members of its own, so it acts just as Button_Base.
 */
using UnityEngine;

public class Button_Game : Button_Base {
}
