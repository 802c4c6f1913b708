/*
 * Runs a title-screen animation in stages driven by Update. startAnimation removes leftover
 * animation components, hides the title and subtitle, and drops four bricks from height 18 to
 * their recorded positions under gravity. Stage 0 waits until no brick animation is unfinished,
 * then squashes brick 1, bounces the others, and fades both titles in. Stage 1 waits again, then
 * starts the subtitle blinking, and stage 2 is idle. Only the first four entries of bricks are
 * used, so the array needs at least four.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class SplashController : MonoBehaviour {

    public GameObject[] bricks;
    public GameObject Title;
    public GameObject subtitle;

    /// <summary>
    /// Resting positions are captured once in Start; startAnimation reads them to reset each drop.
    /// </summary>
    Dictionary<GameObject, Vector3> startPoss = new Dictionary<GameObject, Vector3>();
    Vector3 gravity = new Vector3(0, -300, 0);

    int stage;

    Color colorTitle;
    Color colorSubTitle;

    // Use this for initialization
    void Start () {
        colorTitle = Title.GetComponent<Renderer>().material.color;
        colorSubTitle = subtitle.GetComponent<Renderer>().material.color;

        for (int i = 0; i < 4; i++){
            var b = bricks[i];
            startPoss.Add(b, b.transform.localPosition);
        }
        startAnimation();
    }

    void startAnimation(){
        stage = 0;
		for (int i = 0; i < 4; i ++){
			var b = bricks[i];
			while (true){
				if (b.GetComponent<LTAnimation>() != null){
					Destroy(b.GetComponent<LTAnimation>());
				} else {
					break;
				}
			}
		}
		if (Title.GetComponent<LTA_MatColor>() != null){
			Destroy(Title.GetComponent<LTA_MatColor>());
		}
		if (subtitle.GetComponent<LTA_MatColor>() != null){
			Destroy(subtitle.GetComponent<LTA_MatColor>());
		}
		if (subtitle.GetComponent<LTA_MatBlink>() != null){
			Destroy(subtitle.GetComponent<LTA_MatBlink>());
		}
		setOpacity(Title, 0);
		setOpacity(subtitle, 0);

        for (int i = 0; i < 4; i++){
            var b = bricks[i];
            var pos0 = startPoss[b];
            b.transform.localPosition = new Vector3(pos0.x, 18, pos0.z);
            // The extra values per brick are 0.3, 1.8, 1 and 1.2, each added to 0.5; for example,
            // brick 1 gets 2.3.
            b.AddComponent<LTA_Fall>().Activate(new Vector3(pos0.x, 18, pos0.z), pos0, gravity,
                0.5f + (i == 0 ? 0.3f : i == 1 ? 1.8f : i == 2 ? 1f : 1.2f), true, false, true); // start offset
        }
    }

    // Update is called once per frame
    void Update () {
        var end = true;

        switch (stage){
            case 0:
                
                for (int i = 0; i < 4; i++){
                    var b = bricks[i];
                    // A brick with no LTAnimation counts as done.
                    if (b.GetComponent<LTAnimation>() != null && !b.GetComponent<LTAnimation>().finished){
                        end = false;
                        break;
                    }
                }
                if (end){
                    // 37.037037 * 3 is about 111.1. Bricks 0, 2 and 3 get a fifth, quarter and
                    // sixth of it: about 22.2, 27.8 and 18.5.
                    var velocity = new Vector3(0, 37.037037f*3f, 0);
                    for (int i = 0; i < 4; i++){
                        var b = bricks[i];
                        if (i == 1) {
                            // Brick 1 is scaled to 80% of its height instead of jumping.
                            b.AddComponent<LTA_Deform>().Activate(null, Vector3.Scale(b.transform.localScale, new Vector3(1, 0.8f, 1)), 0.1f, 0, true, false, true);
                        }else {
                            b.AddComponent<LTA_Jump>().Activate(null, velocity/(i == 0 ? 5f : i == 2 ? 4 : i == 3 ? 6: 1), gravity, i == 0 ? 0.02f : i == 2 ? 0 : i == 3 ? 0.04f : 0, true, false, true);
                        }
                    }

					// The target colours are the ones saved in Start, before setOpacity zeroed
					// their alpha.
					Title.AddComponent<LTA_MatColor>().Activate(null,colorTitle, 2, 0, true, false, true);
					subtitle.AddComponent<LTA_MatColor>().Activate(null, colorSubTitle, 1, 1, true, false, true);

                    stage = 1;
                }


                break;
            case 1:
                
                for (int i = 0; i < 4; i++){
                    if (bricks[i].GetComponent<LTAnimation>() != null && !bricks[i].GetComponent<LTAnimation>().finished){
                        end = false;
                        break;
                    }
                }
                if (end){
                    // Each check passes when the component is absent or finished.
                    if (Title.GetComponent<LTA_MatBlink>() == null || Title.GetComponent<LTA_MatBlink>().finished){
                        if (subtitle.GetComponent<LTA_MatBlink>() == null || subtitle.GetComponent<LTA_MatBlink>().finished){

                            stage = 2;
                            // Restores the full subtitle colour before the blink is added.
                            subtitle.GetComponent<Renderer>().material.color = colorSubTitle;
                            subtitle.AddComponent<LTA_MatBlink>().Activate(null, 4, 0, true, false, true);

                        }
                    }
                }

                break;
            case 2:
                break;
        }
    }

    /// <summary>
    /// Color is a struct, so the modified copy has to be written back.
    /// </summary>
    void setOpacity(GameObject o, float alpha){
        var m = o.GetComponent<Renderer>();
        var c = m.material.color;
        c.a = alpha;
        m.material.color = c;
    }

    void OnMouseDown(){
        SceneManager.LoadScene("GameScene");
    }
}
