/*
 * Drains an energy value once per second of play and clamps every change between zero and
 * MAX_ENERGY. The drain and collision amounts depend on the difficulty read in Start. Update skips
 * draining unless GameManager reports playing and the character is NORMAL and not diving, and it
 * calls Character.Fall on drain ticks where energy has reached zero.
 */
using UnityEngine;

public class EnergyManager : MonoBehaviour {
	
	public float MAX_ENERGY;

	[SerializeField] private float LOSS_PER_SECOND_NORMAL;
	[SerializeField] private float LOSS_COLLISION_NORAML;
	[SerializeField] private float LOSS_PER_SECOND_HARD;
	[SerializeField] private float LOSS_COLLISION_HARD;
	[SerializeField] private float LOSS_PER_SECOND_EASY;
	[SerializeField] private float LOSS_COLLISION_EASY;

	public float ENERGY_LOSS_PER_SECOND
	{
		get
		{
			// Difficulty 1 means hard and 2 means easy; any other value, including the default 0
			// before Start runs, falls back to normal.
			if(difficultyLevel == 1) //hard
				return LOSS_PER_SECOND_HARD;
			else if(difficultyLevel == 2) //easy
				return LOSS_PER_SECOND_EASY;
			else //even though nothing is selected
				return LOSS_PER_SECOND_NORMAL;
		}
	}
	
	public float ENERGY_LOSS_COLLISION
	{
		get
		{
			if(difficultyLevel == 1)
				return LOSS_COLLISION_HARD;
			else if(difficultyLevel == 2)
				return LOSS_COLLISION_EASY;
			else
				return LOSS_COLLISION_NORAML;
		}
	}

	private int difficultyLevel;
	
	private float energy;
	public float Energy
	{
		get{ return energy; }
	}

	private float energyLossMs;

	private static EnergyManager instance;

	public static EnergyManager Instance
	{
		get{return instance;}
	}
	
	public void Awake()
	{
		// Only the first instance to wake becomes the singleton.
		if(!instance)
			instance = this;
	}
	
	public void Start()
	{
		difficultyLevel = LightsPersistence.Instance.Difficulty;		
		energy = MAX_ENERGY;
	}
	
	public void Update()
	{
		if(!GameManager.Instance.IsUpdatable())
			return;
		
		if(Character.Instance.CharacterState != Character.State.NORMAL || Character.Instance.IsDiving())
			return;
		
		// Example: at about 16.7 ms per frame the threshold is crossed after about 60 frames;
		// subtracting 1000 instead of resetting carries the leftover into the next second.
		energyLossMs += SceneManager.DtMs;
		
		if(energyLossMs > 1000.0f)
		{
			energyLossMs -= 1000.0f;
			
			DecrementEnergy(ENERGY_LOSS_PER_SECOND);
			
			if(energy <= 0.0f)
				Character.Instance.Fall();
		}
	}

	private int incrementCount = 0;

	public void IncrementEnergy(float amount)
	{
		// Every call is counted, whatever its source, and IsGetAllItem compares this count with
		// the spawned item list.
		incrementCount ++;
		changeEnergy(amount);
	}

	public void DecrementEnergy(float amount)
	{
		changeEnergy(-amount);
	}

	public bool IsGetAllItem()
	{
		// Exact equality, so a count above the item count also returns false.
		return ( incrementCount == GimmickSpawn.Instance.itemList.Count );
	}
	
	private void changeEnergy(float amount)
	{
		energy += amount;
		
		if(energy > MAX_ENERGY)
			energy = MAX_ENERGY;
		else if(energy <= 0.0f)
		{
			energy = 0.0f;
		}
	}
}
