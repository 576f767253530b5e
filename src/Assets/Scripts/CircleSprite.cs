/*
 * A circle that grows and spins each frame while its survival controller reports the game running.
 * It turns red near full size, ends the game once it reaches full size, and scores a point and
 * plays a pop when clicked. Whoever spawns it sets the controller; if there is none, the circle
 * destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CircleSprite : AppBase
{

    int point_value = 1;
    float max_scale = 1.5F;

    public SurvivalSceneController scene_controller;
    bool is_red = false;
    float scale_factor_delta;

    // Use this for initialization
    void Start()
    {

		// Read once at Start from the saved difficulty, falling back to the easy value for any
		// mode other than hard or insane.
		scale_factor_delta = getScaleDelta();

    }

	float getScaleDelta() {
		float scale_factor_delta = getSurvivalEasyScaleDelta ();
		if (isSurvivalHardMode ())
			scale_factor_delta = getSurvivalHardScaleDelta ();
		else if (isSurvivalInsaneMode ())
			scale_factor_delta = getSurvivalInsaneScaleDelta ();
		return scale_factor_delta;
	}


	void scaleObject() {
		
		// Growth is per frame, not per second: at 0.02 a scale of 1.0 needs about 21 Updates to
		// pass 1.5, since 1.02 to the 21st power is about 1.516.
		float scale_factor = 1F + scale_factor_delta;
		Vector3 tmp = this.transform.localScale;
		tmp.x *= scale_factor;
		tmp.y *= scale_factor;
		tmp.z *= scale_factor;
		this.transform.localScale = tmp;
	}

	float getRotationZDegrees() {
		return 300F;
	}

	//spin the object around the z-axis
	void rotateObject() {
		
		Vector3 rotation;
		rotation.x = 0F;
		rotation.y = 0F;
		// Scaled by deltaTime, so the spin is 600 degrees per second whatever the frame rate.
		rotation.z = getRotationZDegrees() * 2F;
		this.transform.Rotate(rotation * Time.deltaTime);
	}

	bool atMaxScale() {
		
		bool answer = false;
		if (this.transform.localScale.x >= max_scale) {
			answer = true;
		}
		return answer;
	}

	bool atAlmostMaxScale() {
		
		bool answer = false;
		// With max_scale at 1.5 the circle turns red once its x scale reaches 1.125. Only x is
		// checked because all three axes grow together.
		float almost_max_scale = 0.75F * max_scale;
		if (this.transform.localScale.x >= almost_max_scale) {
			answer = true;
		}
		return answer;
	}

    // Update is called once per frame
    void Update()
    {

        if (scene_controller != null)
        {

            if (scene_controller.game_running)
            {

                Vector3 mousepos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                RaycastHit2D hit = Physics2D.Raycast(mousepos, Vector2.zero);
                // The zero-length raycast finds whatever collider lies under the cursor, so a
                // click scores only when it lands on this circle's own collider.
                if (Input.GetMouseButtonDown(0) && hit != false && hit.collider != null && hit.collider.gameObject == this.gameObject)
                {
                    doHit(hit);
                }

                if (atMaxScale())
                {
                    scene_controller.endGame();
                }
                else
                {
                    scaleObject();
                    rotateObject();

                    // is_red keeps the colour from being reassigned on every frame after the
                    // threshold.
                    if (!is_red && atAlmostMaxScale())
                    {


                        SpriteRenderer rend = this.gameObject.GetComponent<SpriteRenderer>();
                        rend.color = new Color(1f, 0, 0, 1f);

                        is_red = true;

                    }

                }
            }
        }
        else
        {
            Debug.Log("Scene controller is null, destroying fledgling circle");
            Destroy(this.gameObject);
        }
    }

    void doHit(RaycastHit2D hit)
    {

        scene_controller.addToScore(point_value);
        scene_controller.playPop(this);
		Destroy(hit.collider.gameObject);
    }

    void destroy()
    {

        scene_controller.addToScore(point_value);
        Destroy(this.gameObject);

    }



}
