using UnityEngine;

/// <summary>
/// Holds the audio sources the player plays for coins, stomps and jumps.
/// </summary>
public class PlayerSound : MonoBehaviour
{
	public AudioSource Coin1;
	public AudioSource Coin2;
	public AudioSource Coin3;
	public AudioSource KillEnemy;
	public AudioSource CoinEnemy;
	public AudioSource Jump;

	// Use this for initialization
	void Start()
	{
        
	}

	// Update is called once per frame
	void Update()
	{

	}
}
