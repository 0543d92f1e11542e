/*
 * Runs the victory screen. Start sizes the background for wide screens, shows the level's picture
 * or a cake background depending on game mode, and half a second later triggers the celebration in
 * SuccessEfect. Update brings in the next-level button after ten seconds, and GoNextLevel advances
 * the shared level counter and loads the matching game scene.
 */
using JigsawPro;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Vectory : MonoBehaviour {

    public Image image;

    public GameObject nextLevel;

    float timeSpace;
    
    public Sprite cakeBg1;
    public Sprite cakeBg2;

    // Use this for initialization
    void Start () {

        // Ratios of 1.89 or more, such as 2160x1080 at 2.0, shrink bg to 90%.
        if ((Screen.width / (float)Screen.height) >= 1.89f)
        {
            GameObject.Find("bg").GetComponent<RectTransform>().localScale
                = new Vector3(0.9f, 0.9f, 0.9f);
        }

        if (Config.sharedConfig.GameMode == GameMode.ColorBlock)
        {
            // CurrentTheme and CurrentLevel are 1-based, hence the -1 on each index.
            CBLevel level = LevelManager.Instance.ColorBlockAlbums[Config.sharedConfig.CurrentTheme - 1].Levels[ Config.sharedConfig.CurrentLevel - 1];
            image.sprite = level.Pic;
        } else if (Config.sharedConfig.GameMode == GameMode.Classic) {
            ClassicLevel level = LevelManager.Instance.ClassicAlbums[Config.sharedConfig.CurrentTheme - 1].Levels[Config.sharedConfig.CurrentLevel - 1];
            image.sprite = level.Pic;
        } else if (Config.sharedConfig.GameMode == GameMode.CakeMode)
        {
            if (Config.sharedConfig.CurrentLevel == 1)
            {
                GameObject.Find("background").GetComponent<Image>().sprite = cakeBg1;
            }
            else {
                GameObject.Find("background").GetComponent<Image>().sprite = cakeBg2;
            }
            GameObject.Find("background").GetComponent<Image>().enabled = true;
            // GameObject.Find skips inactive objects; the scaling above can find bg only because
            // it runs before this line deactivates it.
            GameObject.Find("bg").SetActive(false);
            GameObject.Find("shine").SetActive(false);
        }
        StartCoroutine(Anima());
    }

     IEnumerator Anima() {
        yield return new WaitForSeconds(0.5f);
        // Needs SuccessEfect.instance to be set by now, which requires a SuccessEfect's Start to
        // have run.
        SuccessEfect.instance.VectoryAnima();
    }
	
	// Update is called once per frame
	void Update () {
        timeSpace += Time.deltaTime;
        // The condition stays true once passed, so a two-second MoveTo toward world x 0, y 0 is
        // issued on every later frame.
        if (timeSpace > 10f) {
            iTween.MoveTo(nextLevel, new Vector3(0, 0, nextLevel.transform.position.z), 2);
        }
	}

    public void GoNextLevel() {
        AudioClips.instance.ButtonSFX();
        // Wraps to level 1 after the theme's last level: with 12 levels, level 12 goes to 1 and
        // level 5 goes to 6.
        if (Config.sharedConfig.CurrentLevel == Config.sharedConfig.NLevelsInTheme)
        {
            Config.sharedConfig.CurrentLevel = 1;
        }
        else
        {
            Config.sharedConfig.CurrentLevel += 1;
        }

        Umeng.GA.StartLevel("picture" + menu.selectMode + Config.sharedConfig.CurrentTheme + Config.sharedConfig.CurrentLevel);
        if (Config.sharedConfig.GameMode == GameMode.CakeMode)
        {
            SceneManager.LoadScene("CakePage");
        }
        else
        {
            SceneManager.LoadScene("GamePage");
        }
    }
}
