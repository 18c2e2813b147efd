/*
 * After PlayAnimation, plays the Sprites array once on the SpriteRenderer at SampleRate frames per
 * second, then stops and rewinds to the first sprite.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpriteAnimation : MonoBehaviour {
	
	public Sprite[] Sprites;
	public Dictionary<string, Sprite[]> spritess;
	
	public float SampleRate = 24f;
	
	private SpriteRenderer _spriteRenderer;
	private float _frameTime,_time;
	private int _nextSpriteNumber = 0;
	private bool _isPlaying;

	// Use this for initialization
	void Start () {

		_spriteRenderer = GetComponent<SpriteRenderer>();
		_frameTime = 1f/SampleRate;
	}

	
	// Update is called once per frame
	void Update () {
		
		if(!_isPlaying)
			return;
		
		_time += Time.deltaTime;
		
		// Sprite k is shown once elapsed time passes k frame times; at 24 per second, sprite 2
		// appears after about 0.083 s.
		if(_time > _frameTime * _nextSpriteNumber)
		{
			setNextSprite();
			
			if(_nextSpriteNumber < Sprites.Length -1)
			{
				_nextSpriteNumber ++;
			}
			else
			{
				_nextSpriteNumber = 0;
				StopAnimation();
			}
		}
	}
	
	public void PlayAnimation() {
		_isPlaying = true;
		_time = 0;
	}

	public void StopAnimation() {
		_isPlaying = false;
	}

	private void setNextSprite()
	{
		_spriteRenderer.sprite = Sprites[_nextSpriteNumber];
	}
}
