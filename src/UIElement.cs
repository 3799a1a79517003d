/*
 * Holds the references of one UI object and its start position, with an optional animation.
 */
using UnityEngine;
using System;

[Serializable]
public class UIElement
{
    public GameObject obj;
    public Transform trans;

    public Vector3 startPosition;

    public UISprite sprite;
    public UILabel label;
    public UIButton button;

    // used if animation is applied
    public GuiAnimateObject animation;
}
