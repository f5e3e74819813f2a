/*
 * Draws a non-negative number into sprite renderers from right to left, with renderers[0] holding
 * the ones digit and `digit` renderers filled in total. DispNomlNumber blanks the positions above
 * the number's length, while DispZeroNumber shows zeros there.
 */
using UnityEngine;

public class DigCtr : MonoBehaviour
{
    public static void DispNomlNumber(int score, int digit, SpriteRenderer[] renderers, SpriteRenderer[] comma, Sprite[] sprites)
    {
        int c = 1;
        for (int d = 0; d < digit; d++)
        {
            int n = score / c % 10;
            renderers[d].sprite = sprites[n];

            // Example: score 7 with 3 digits shows 7 at d = 0, then blanks d = 1 and d = 2 because
            // n is 0 and d >= 0. Score 0 still shows its single 0, since d = 0 is excluded.
            if (d > 0 && d >= score.ToString().Length - 1 && n == 0)
            {
                renderers[d].sprite = null;
            }

            c *= 10;
        }
    }

    public static void DispZeroNumber(int score, int digit, SpriteRenderer[] renderers, SpriteRenderer[] comma, Sprite[] sprites)
    {
        int c = 1;
        for (int d = 0; d < digit; d++)
        {
            int n = score / c % 10;
            renderers[d].sprite = sprites[n];

            if (d > 0 && d >= score.ToString().Length - 1 && n == 0)
            {
                renderers[d].sprite = sprites[0];
            }

            c *= 10;
        }
    }
}
