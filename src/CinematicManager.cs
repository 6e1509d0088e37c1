/*
 * Plays one assigned video clip with its sound routed to an AudioSource, hiding the gameplay
 * canvas as soon as this object is enabled. When playback reaches the end of the clip, EndReached
 * opens the enemy counter's result screen if one is assigned, then deactivates this object.
 */
using UnityEngine;
using UnityEngine.Video;
using System.Collections;
using UnityEngine.SceneManagement;

public class CinematicManager : MonoBehaviour
{
    [SerializeField] VideoPlayer videoPlayer;
    [SerializeField] EnemyCounter enemyCounter = null;
    [SerializeField] VideoClip clip;
    [SerializeField] AudioSource audioSource;

    private void OnEnable() {
        Locator.Get<UIManager>().m_GamePlayCanvas.gameObject.SetActive(false);
    }

    void Start()
    {
        // Audio track 0 is sent to audioSource, and this routing is set up before Play is called.
        videoPlayer.audioOutputMode = VideoAudioOutputMode.AudioSource;
        videoPlayer.SetTargetAudioSource(0, audioSource);
        videoPlayer.source = VideoSource.VideoClip;
        videoPlayer.clip = clip;


        videoPlayer.Play();
        videoPlayer.loopPointReached += EndReached;
    }

    void EndReached(VideoPlayer vp)
    {
        // The null check lets the cinematic run in scenes that have no enemy counter.
        if (enemyCounter != null)
            enemyCounter.StartResultScreen();
        gameObject.SetActive(false);
    }


    IEnumerator ShowResult()
    {
        yield return new WaitForSeconds(2f);

    }
}
