/*
 * Plays Audio after a delay of TimeSongTist seconds each time the object is clicked; every click
 * starts its own timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DragonBones;
using UnityEngine.EventSystems;

public class ActiveTistSong : MonoBehaviour
{

    public AudioSource Audio;
    public float TimeSongTist;

    void Start()
    {
    }

    void Update()
    {

    }

    public void OnMouseDown()
    {
        StartCoroutine(coroutineA());
    }
    IEnumerator coroutineA()
    {
        yield return new WaitForSeconds(TimeSongTist);
        Audio.Play();
        // This second wait only holds the coroutine open longer, since nothing follows it.
        yield return new WaitForSeconds(TimeSongTist);
    }
}
