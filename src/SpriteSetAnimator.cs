/*
 * Each frame puts the sprite at index in p1Sprites on the renderer, so other code animates it by
 * changing index; a null entry clears the sprite.
 */
using UnityEngine;
using Sprite = UnityEngine.Sprite;

public class SpriteSetAnimator : MonoBehaviour
{
    public int index = 0; // index for sprite in set

    [SerializeField] private Sprite[] p1Sprites; // set for Player 1
    [SerializeField] private SpriteRenderer rend;

    private void Update()
    {
        Sprite sprite = p1Sprites[index];
        if (sprite != null)
            rend.sprite = sprite;
        else
            rend.sprite = null;
    }
}
