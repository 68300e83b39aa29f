/*
 * A labelled block: setText changes its text, and setColor applies one colour to both the sprite
 * and the text.
 */
using UnityEngine;
using TMPro;

public class RobotModuleBlock : MonoBehaviour {
    public SpriteRenderer spBlock;
    public TextMeshPro textBlock;

    public void setText(string content)
    {
        this.textBlock.text = content;
    }

    public void setColor(Color color)
    {
        this.spBlock.color = color;
        this.textBlock.color = color;
    }
}
