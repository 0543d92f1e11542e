/*
 * Handles the theme menu's buttons. Picking a theme records it in the shared config and, after a
 * half-second wait, opens level selection. Going back waits the same time, opens the menu and
 * closes the analytics page for the current game mode.
 */
using JigsawPro;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ThemeSelect : MonoBehaviour {


	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void GoLevelSelect(int themeIndex) {
        AudioClips.instance.ButtonSFX();
        Config.sharedConfig.CurrentTheme = themeIndex;
        // The coroutine is started by name, so renaming GoNextScene breaks this call without a
        // compile error.
        StartCoroutine("GoNextScene");
    }

    IEnumerator GoNextScene(){
        yield return new WaitForSeconds(0.5f);
        SceneManager.LoadScene("LevelSelect");
    }

    public void GoBack(){
        AudioClips.instance.ButtonSFX();
        StartCoroutine(goback());
    }

    IEnumerator goback() {

        yield return new WaitForSeconds(0.5f);
        SceneManager.LoadScene("Menu");
        if(Config.sharedConfig.GameMode == GameMode.ColorBlock) {
            Umeng.Analytics.PageEnd("GameColorBlock");
        } else if(Config.sharedConfig.GameMode == GameMode.Classic) {
            Umeng.Analytics.PageEnd("GameClassic");
        }
    }
}
