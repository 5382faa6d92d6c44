/*
 * Pops an item into view. Play resets it to its tween's start; Big then scales it from 0 up to
 * 1.3, starts the position tween, and shrinks it to 0.5 while it moves. Play must come after
 * Start, which fetches the tween.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using FY;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;

public class NewGetAnimation : MonoBehaviour 
{
    private TweenPositionEx m_Tween;
	
    void Start() 
    {
	    m_Tween = GetComponent<TweenPositionEx>();
    }

	// Update is called once per frame
	void Update () 
    {
	
	}

    public void Play()
    {
        transform.transform.localPosition = m_Tween.m_from;
        m_Tween.duration = 0.4f;

        // Stopping first makes a repeated Play restart the pop instead of running two at once.
        StopCoroutine("Big");
        StartCoroutine("Big");
    }
	
    public void Stop()
    {
        StopCoroutine("Big");
    }

    private IEnumerator Big()
    {
        transform.localScale = new Vector3(0,0,1);

        float fFactor = 0;
        float fStartTime = Time.time;
        float fEffectTime = 0.4f;

        while (true)
        {
            // Scale grows by 1 / 0.4 = 2.5 per second, so reaching 1.3 takes about 0.52 s. The
            // second phase shrinks at the same rate by 0.8, about 0.32 s, and each phase ends by
            // snapping to its exact final scale.
            fFactor = (Time.time - fStartTime) / fEffectTime;
            transform.localScale = new Vector3(0 + fFactor,0 + fFactor,1);

            if (fFactor >= 1.3f)
            {
                break;
            }

            yield return new WaitForEndOfFrame();
        }

        transform.localScale = new Vector3(1.3f,1.3f,1);
        fStartTime = Time.time;
        fEffectTime = 0.4f;

        m_Tween.Play(true);

        while (true)
        {
            fFactor = (Time.time - fStartTime) / fEffectTime;
            transform.localScale = new Vector3(1.3f - fFactor,1.3f - fFactor,1);

            if (fFactor >= 0.8f)
            {
                break;
            }

            yield return new WaitForEndOfFrame();
        }

        transform.localScale = new Vector3(0.5f,0.5f,1);
    }
}
