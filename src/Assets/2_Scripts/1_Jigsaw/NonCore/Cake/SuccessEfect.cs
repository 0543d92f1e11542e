/*
 * Plays a celebration in which coloured balloons, bubbles or rockets rise across a canvas.
 * VectoryAnima picks one of the three styles at random and starts seven coroutines of that style,
 * the i-th waiting i seconds, so a new wave appears each second from 0 to 6. Each wave
 * instantiates three prefabs under Canvas at random horizontal spots and hands each to iTween for
 * a slow upward move. Callers reach the component through the static instance set in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SuccessEfect : MonoBehaviour
{
    public GameObject ballonPrefb;
    public GameObject blueBallonPrefb;
    public GameObject purpleBallonPrefb;

    public GameObject redBubblePrefb;
    public GameObject blueBubblePrefb;
    public GameObject purpleBubblePrefb;

    public GameObject redRocketPrefb;
    public GameObject blueRocketPrefb;
    public GameObject purpleRocketPrefb;

    public GameObject Canvas;

    public GameObject bubbleEffect;
    public GameObject blueBubbleEffect;
    public GameObject purpleBubbleEffect;

    public GameObject rocketEffect;
    public GameObject blueRocketEffect;
    public GameObject purpleRocketEffect;

    /// <summary>
    /// The first instance to start is kept and later ones leave it unchanged; it stays null until
    /// some Start has run.
    /// </summary>
    public static SuccessEfect instance;

    // Use this for initialization
    void Start()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void VectoryAnima()
    {
        // The int overload excludes the upper bound, so b is 0, 1 or 2 with equal odds.
        int b = Random.Range(0, 3);

        for (int i = 0; i < 7; i++)
        {
            if (b == 0)
            {
                StartCoroutine(BallonMove(i));
            }
            else if (b == 1)
            {
                StartCoroutine(BubblenMove(i));
            }
            else {
                StartCoroutine(RocketMove(i));
            }
        }
    }

    IEnumerator BallonMove(int num) {
        // Waits num * 1 seconds: wave 0 appears at once and wave 6 after six seconds.
        yield return new WaitForSeconds(num * 1);

        GameObject ballonClone = Instantiate(ballonPrefb);
        ballonClone.name = "ballon" + num;
        // Passing false keeps the prefab's local values, so the local position set next is
        // measured in Canvas space.
        ballonClone.transform.SetParent(Canvas.transform, false);
        // The integer Random.Range gives x from -800 to 799 local units at y -600. Every clone in
        // this component takes its z from ballonPrefb's world z, including bubbles and rockets.
        ballonClone.transform.localPosition = new Vector3(Random.Range(-800, 800), -600,
            ballonPrefb.transform.position.z);
        ballonClone.transform.localScale = new Vector3(1, 1, 1);

        // The target uses the clone's world position after parenting and drifts 100 world units
        // right. Target y is Screen.height / 2 * 3 with integer division, so both 1080 and 1081
        // give 1620. This balloon takes 45 seconds; the other two take 30 and drift left.
        iTween.MoveTo(ballonClone, new Vector3(ballonClone.transform.position.x + 100,
            Screen.height / 2 * 3, ballonClone.transform.position.z), 45);

        ballonClone = Instantiate(blueBallonPrefb);
        // All three balloons of a wave get the same name, ballon plus the wave number.
        ballonClone.name = "ballon" + num;
        ballonClone.transform.SetParent(Canvas.transform, false);
        ballonClone.transform.localPosition = new Vector3(Random.Range(-800, 800), -600,
            ballonPrefb.transform.position.z);
        ballonClone.transform.localScale = new Vector3(1, 1, 1);

        iTween.MoveTo(ballonClone, new Vector3(ballonClone.transform.position.x - 100,
            Screen.height / 2 * 3, ballonClone.transform.position.z), 30);

        ballonClone = Instantiate(purpleBallonPrefb);
        ballonClone.name = "ballon" + num;
        ballonClone.transform.SetParent(Canvas.transform, false);
        ballonClone.transform.localPosition = new Vector3(Random.Range(-800, 800), -600,
            ballonPrefb.transform.position.z);
        ballonClone.transform.localScale = new Vector3(1, 1, 1);

        iTween.MoveTo(ballonClone, new Vector3(ballonClone.transform.position.x - 100,
            Screen.height / 2 * 3, ballonClone.transform.position.z), 30);
    }


    IEnumerator BubblenMove(int num)
    {
        yield return new WaitForSeconds(num * 1);

        // Bubbles follow the balloon placement, each moving 100 units left over 30 seconds; their
        // names leave out the wave number, so every wave reuses the same three names.
        GameObject bubbleClone = Instantiate(redBubblePrefb);
        bubbleClone.name = "redbubble";
        bubbleClone.transform.SetParent(Canvas.transform, false);
        bubbleClone.transform.localPosition = new Vector3(Random.Range(-800, 800), -600,
            ballonPrefb.transform.position.z);
        bubbleClone.transform.localScale = new Vector3(1, 1, 1);

        iTween.MoveTo(bubbleClone, new Vector3(bubbleClone.transform.position.x - 100,
            Screen.height / 2 * 3, bubbleClone.transform.position.z), 30);

        bubbleClone = Instantiate(blueBubblePrefb);
        bubbleClone.name = "bluebubble";
        bubbleClone.transform.SetParent(Canvas.transform, false);
        bubbleClone.transform.localPosition = new Vector3(Random.Range(-800, 800), -600,
            ballonPrefb.transform.position.z);
        bubbleClone.transform.localScale = new Vector3(1, 1, 1);

        iTween.MoveTo(bubbleClone, new Vector3(bubbleClone.transform.position.x - 100,
            Screen.height / 2 * 3, bubbleClone.transform.position.z), 30);

        bubbleClone = Instantiate(purpleBubblePrefb);
        bubbleClone.name = "purplebubble";
        bubbleClone.transform.SetParent(Canvas.transform, false);
        bubbleClone.transform.localPosition = new Vector3(Random.Range(-800, 800), -600,
            ballonPrefb.transform.position.z);
        bubbleClone.transform.localScale = new Vector3(1, 1, 1);

        iTween.MoveTo(bubbleClone, new Vector3(bubbleClone.transform.position.x - 100,
            Screen.height / 2 * 3, bubbleClone.transform.position.z), 30);
    }


    IEnumerator RocketMove(int num) {
        yield return new WaitForSeconds(num * 1);
        // Rockets use the same placement and 30-second leftward rise as the bubbles.
        GameObject rocketClone = Instantiate(redRocketPrefb);
        rocketClone.name = "redrocket";
        rocketClone.transform.SetParent(Canvas.transform, false);
        rocketClone.transform.localPosition = new Vector3(Random.Range(-800, 800), -600,
            ballonPrefb.transform.position.z);
        rocketClone.transform.localScale = new Vector3(1, 1, 1);

        iTween.MoveTo(rocketClone, new Vector3(rocketClone.transform.position.x - 100,
            Screen.height / 2 * 3, rocketClone.transform.position.z), 30);

        rocketClone = Instantiate(blueRocketPrefb);
        rocketClone.name = "bluerocket";
        rocketClone.transform.SetParent(Canvas.transform, false);
        rocketClone.transform.localPosition = new Vector3(Random.Range(-800, 800), -600,
            ballonPrefb.transform.position.z);
        rocketClone.transform.localScale = new Vector3(1, 1, 1);

        iTween.MoveTo(rocketClone, new Vector3(rocketClone.transform.position.x - 100,
            Screen.height / 2 * 3, rocketClone.transform.position.z), 30);

        rocketClone = Instantiate(purpleRocketPrefb);
        rocketClone.name = "purplerocket";
        rocketClone.transform.SetParent(Canvas.transform, false);
        rocketClone.transform.localPosition = new Vector3(Random.Range(-800, 800), -600,
            ballonPrefb.transform.position.z);
        rocketClone.transform.localScale = new Vector3(1, 1, 1);

        iTween.MoveTo(rocketClone, new Vector3(rocketClone.transform.position.x - 100,
            Screen.height / 2 * 3, rocketClone.transform.position.z), 30);
    }
}
