using System;
using UnityEngine;

/// <summary>A button or toggle on the screen: what a press calls, as the scene's click event would.</summary>
public class Button : Component
{
    public Action onClick;
}
