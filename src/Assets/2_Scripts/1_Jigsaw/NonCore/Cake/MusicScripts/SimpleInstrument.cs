/*
 * Turns taps or clicks on a row of key objects into sound and animation, and handles the back key.
 * Each frame Update checks Escape first, then reads the first touch or a fresh mouse press,
 * converts it to a world point and raycasts for a collider. A key that is hit returns the
 * previously sounded key to its Idle state and plays its own Clicked state and AudioSource.
 * currentKey and lastTouchCount carry state between frames, so a new press sounds its key while a
 * held touch only sounds when it slides onto a different key. Start adjusts the layout once for
 * screens near a 1.6 aspect ratio that have eight keys.
 */
using JigsawPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SimpleInstrument : MonoBehaviour
{

    /// <summary>
    /// Pointer count from the previous frame; zero means the current input is a new press rather
    /// than a continued touch.
    /// </summary>
    int lastTouchCount = 0;
    /// <summary>
    /// Escape state from the previous frame, so holding the key triggers GoBack only once.
    /// </summary>
    bool lastBackKey = false;


    public GameObject[] keys;
    public GameObject AudioSourceGameObject;

    /// <summary>
    /// Key that last sounded; kept so it can be returned to Idle when another key is hit.
    /// </summary>
    GameObject currentKey;


    // Use this for initialization
    void Start()
    {

        // Applies only when width/height is within 0.1 of 1.6 (1280x800 gives exactly 1.6, while
        // 1366x768 gives about 1.78 and is skipped) and there are exactly eight keys, since the
        // loop below indexes keys 0 to 7 directly.
        if (Mathf.Abs(Screen.width / (float)Screen.height - 1.6f) < 0.1 && keys.Length == 8) {
            Debug.Log("drum");
            GameObject.Find("Image").transform.localScale = new Vector3(0.98f, 0.97f, 0.97f);
            GameObject.Find("Image").transform.localPosition = new Vector3(
                GameObject.Find("Image").transform.localPosition.x - 50,
                GameObject.Find("Image").transform.localPosition.y,
                0
                );
            for (int i = 0; i < 8; i++) {
                keys[i].transform.localScale = new Vector3(0.97f,0.97f,0.97f);
                if (i == 0) {
                    // The first key moves 55 units left and the others 60, relative to their scene
                    // positions.
                    keys[i].transform.localPosition = new Vector3(
                       keys[i].transform.localPosition.x - 55,
                       keys[i].transform.localPosition.y,
                         0
                       );
                }
                else {
                    
                    keys[i].transform.localPosition = new Vector3(
                        keys[i].transform.localPosition.x - 60,
                        keys[i].transform.localPosition.y,
                         0
                        );
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetKey(KeyCode.Escape) && lastBackKey == false) {
            GoBack();
            lastBackKey = true;
            return;
        }

        // Stored after the early-return check, so a held Escape stays true and cannot fire again
        // until it is released.
        lastBackKey = Input.GetKey(KeyCode.Escape);

        int currentTouchCount = 0;
        Vector2 currentPosition = Vector2.zero;

        // Touch takes priority over the mouse; only the first touch's position is used, though the
        // total count is kept. Mouse input counts only on the press frame, so a mouse never
        // reaches the continued-touch branch.
        if (Input.touchCount > 0)
        {
            currentPosition = Input.GetTouch(0).position;
            currentTouchCount = Input.touchCount;
        }
        else if (Input.GetMouseButtonDown(0))
        {
            currentPosition = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            currentTouchCount = 1;
        }

        // Vector2.zero serves as the marker for no input this frame.
        if (currentPosition != Vector2.zero && lastTouchCount == 0)
        {
            Vector3 touchPos = Camera.allCameras[0].ScreenToWorldPoint(currentPosition);

            // A zero-direction ray acts as a point query: it hits whatever 2D collider covers
            // touchPos, which is computed with the first camera in Camera.allCameras.
            RaycastHit2D hit2D = Physics2D.Raycast(touchPos, Vector2.zero);

            if (hit2D)
            {
                for (int i = 0; i < keys.Length; i++)
                {

                    if (hit2D.transform.gameObject == keys[i])
                    {
                        if (currentKey != null)
                        {

                            currentKey.GetComponent<Animator>().Play("Idle");
                        }
                        Debug.Log("按键" + i + "...");
                        currentKey = keys[i];
                        currentKey.GetComponent<Animator>().Play("Clicked");
                        currentKey.GetComponent<AudioSource>().Play();
                    }
                }
            }
        }
        else if (currentPosition != Vector2.zero && lastTouchCount != 0)
        {


            Vector3 touchPos = Camera.allCameras[0].ScreenToWorldPoint(currentPosition);

            RaycastHit2D hit2D = Physics2D.Raycast(touchPos, Vector2.zero);

            lastTouchCount = Input.touchCount;
            if (hit2D)
            {
                for (int i = 0; i < keys.Length; i++)
                {

                    if (hit2D.transform.gameObject == keys[i])
                    {
                        // Sliding within the same key does nothing, so the sound is not restarted
                        // every frame while a finger rests on it.
                        if (currentKey != null && keys[i] == currentKey)
                        {
                            continue;
                        }
                        else if (currentKey != null && keys[i] != currentKey)
                        {

                            currentKey.GetComponent<Animator>().Play("Idle");
                            currentKey = keys[i];
                            currentKey.GetComponent<Animator>().Play("Clicked");
                            currentKey.GetComponent<AudioSource>().Play();
                        }
                        else if (currentKey == null)
                        {
                            currentKey = keys[i];
                            currentKey.GetComponent<Animator>().Play("Clicked");
                            currentKey.GetComponent<AudioSource>().Play();
                        }
                    }
                }
            }


        }


        // Saved last so the next frame can tell a new press (count was 0) from a continued touch.
        lastTouchCount = currentTouchCount;
    }

    public void GoBack()
    {
        AudioClips.instance.ButtonSFX();
        SceneManager.LoadScene("Menu");
        // Eight keys and any other key count report different page names to the analytics page-end
        // call.
        if (keys.Length == 8)
        {
            Umeng.Analytics.PageEnd("GameXylophone");
        }
        else
        {
            Umeng.Analytics.PageEnd("GameDrum");
        }


        // Background music is resumed only when its source is not muted.
        if (!AudioSources.instance.MusicAudioSource().mute)
        {
            AudioSources.instance.MusicAudioSource().Play();
        }

    }
}
