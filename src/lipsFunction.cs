/*
 * Fades in this sprite while its 2D collider overlaps the collider of a lip product. In gloss
 * mode, the lipstick object drives the fade. Otherwise, each of four LipStickForColor objects,
 * when overlapping, swaps in the lipsArray sprite at the same index and raises alpha. All work
 * runs per frame in Update, so the fade speed follows the frame rate.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class lipsFunction : MonoBehaviour
{

    public GameObject lipstick;
    public bool isLipGloss;
    public GameObject[] LipStickForColor;
    public Sprite[] lipsArray;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (isLipGloss)
        {
            if (GetComponent<Collider2D>().bounds.Intersects(lipstick.GetComponent<Collider2D>().bounds))
            {
                // Alpha rises by 0.1 each overlapping frame, so from 0 it takes about ten frames
                // to reach the limit of 1.
                if (GetComponent<SpriteRenderer>().color.a <= 1)
                {
                    LipstickShine();
                }
            }
        }
        else
        {
            FillColorAlpha();
        }
    }

    void LipstickShine()
    {
        GetComponent<SpriteRenderer>().color += new Color(0, 0, 0, 0.1f);
    }

    void FillColorAlpha()
    {
        // The four overlaps are tested in order. If several match in one frame, the last one
        // decides the sprite, and each match adds alpha.
        if (GetComponent<Collider2D>().bounds.Intersects(LipStickForColor[0].GetComponent<Collider2D>().bounds))
        {
            if (GetComponent<SpriteRenderer>().color.a <= 1)
            {
               
                // LipStickForColor[i] pairs with lipsArray[i], so both arrays need at least four
                // entries.
                GetComponent<SpriteRenderer>().sprite = lipsArray[0];
                GetComponent<SpriteRenderer>().color += new Color(0, 0, 0, 0.1f);
            }
        }
        if (GetComponent<Collider2D>().bounds.Intersects(LipStickForColor[1].GetComponent<Collider2D>().bounds))
        {
            if (GetComponent<SpriteRenderer>().color.a <= 1)
            {
                GetComponent<SpriteRenderer>().sprite = lipsArray[1];
                GetComponent<SpriteRenderer>().color += new Color(0, 0, 0, 0.1f);
            }
        }
        if (GetComponent<Collider2D>().bounds.Intersects(LipStickForColor[2].GetComponent<Collider2D>().bounds))
        {
            if (GetComponent<SpriteRenderer>().color.a <= 1)
            {
                GetComponent<SpriteRenderer>().sprite = lipsArray[2];
                GetComponent<SpriteRenderer>().color += new Color(0, 0, 0, 0.1f);
            }
        }
        if (GetComponent<Collider2D>().bounds.Intersects(LipStickForColor[3].GetComponent<Collider2D>().bounds))
        {
            if (GetComponent<SpriteRenderer>().color.a <= 1)
            {
                GetComponent<SpriteRenderer>().sprite = lipsArray[3];
                GetComponent<SpriteRenderer>().color += new Color(0, 0, 0, 0.1f);
            }
        }
    }
}
