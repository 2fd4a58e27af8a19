/*
 * Crossfades between random background sprites. After a 3-second wait sets change, Update fades
 * bG1 out while holding bG2 opaque. It then copies bG2's sprite into bG1 at full alpha, picks a
 * new random sprite for bG2 and restarts the wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class BackGroundChange : MonoBehaviour {

    public Sprite[] sprites;
    public Image bG1,bG2;
    public float speed;
    public bool change;

    private void Start()
    {
        StartCoroutine("waitForBackGroundToChange");
    }

    private void Update()
    {
        if (bG1.color.a > 0 && change == true)
        {
            bG2.color = new Color(1, 1, 1, 1);

            float alpha = bG1.color.a;
            // The fade takes 1/speed seconds; for example, speed 0.5 takes 2 s.
            alpha -= speed * Time.deltaTime;
            bG1.color = new Color(1, 1, 1, alpha);

        }
        else if (bG1.color.a <= 0 && change == true)
        {
            change = false;
            bG1.sprite = bG2.sprite;
            bG1.color = new Color(1, 1, 1, 1);
            bG2.sprite = sprites[Random.Range(0,sprites.Length)];
            StartCoroutine("waitForBackGroundToChange");
        }
    }

    IEnumerator waitForBackGroundToChange()
    {
        yield return new WaitForSeconds(3);
        change = true;
    }

}
