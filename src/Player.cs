/*
 * Handles the player's 2D trigger contacts with enemies and decides whether each hit was the right
 * answer. A right answer clears the enemies, asks for a new expression, raises the score and plays
 * a success clip. A wrong answer plays a wrong-answer clip, then a voice clip, and calls GameOver.
 * Start must cache the object tagged GameController before any trigger arrives, because every hit
 * reaches its components through that object.
 */
using UnityEngine;
using System.Collections;

public class Player : MonoBehaviour
{
    private GameObject _controller;
    public AudioClip _rightSound;
	public AudioClip _wrongSound;
	public AudioClip _wrongVoiceSound;
	private CameraControl _cameraControl;

	private void Start ()
	{
        _controller = GameObject.FindGameObjectWithTag("GameController");
        _cameraControl = _controller.GetComponent<CameraControl>();
	}

	private void Update ()
	{
	}

	void OnTriggerEnter2D (Collider2D collision)
	{
		// GetComponentInParent searches the hit collider's object and then its parents, so a
		// collider on a child of an enemy still resolves to that enemy.
		Enemy enemyObj = collision.GetComponentInParent<Enemy>();

        if(enemyObj.isRightAnswer())
        {
			enemyObj.HitRightAnswer();

            _controller.GetComponent<EnemyControl>().ClearEnemies();
            _controller.GetComponent<TextControl>().GetNewExpression();
            _controller.GetComponent<ScoreControl>().IncreaseScore();

			PlaySoundAtCamera(_rightSound);
		}
        else
        {
			enemyObj.HitWrongAnswer();
			
			StartCoroutine(PlaySoundByTime());
            _controller.GetComponent<GameDinamic>().GameOver();
        }
	}

	public void PlaySoundAtCamera(AudioClip aAudio)
	{
		// Both calls share the main camera's single AudioSource, so a new clip replaces the one
		// that is playing.
		Camera.main.GetComponent<AudioSource>().clip = aAudio;
		Camera.main.GetComponent<AudioSource>().Play();
	}

	IEnumerator PlaySoundByTime()
	{
		PlaySoundAtCamera(_wrongSound);
		// With a 2.0 s wrong clip, this waits 1.4 s, so the voice clip cuts in 0.6 s before the
		// first clip would end.
		yield return new WaitForSeconds(_wrongSound.length - 0.6f);
		PlaySoundAtCamera(_wrongVoiceSound);
	}

    public void PlaySound(AudioClip SoundFX)
    {
        // PlayClipAtPoint creates its own temporary source, so this does not interrupt the
        // camera's AudioSource.
        AudioSource.PlayClipAtPoint(SoundFX, Camera.main.transform.position);
    }
}
