/*
 * Menu-creatable data asset grouping a title, a sprite and description text.
 */
using UnityEngine;

[CreateAssetMenu]
public class HelpSet : ScriptableObject
{
    public string title;
    public Sprite image;
    public string description;
}
