using UnityEngine;
using UnityEngine.UI;

public class OxygenSupply : MonoBehaviour
{
    public Sprite[] OxygenBar; //SpriteUI used to display player's oxygen remaining status
    public Image OxygenUI;

    private PlayerController player;
    private Health health;

    public float currentOxygen;
    public float maxOxygen = 99f;
    public float damageOxygen = 1f;

    private void Awake()
    {
        // Finds the player and health scripts
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
        health = FindObjectOfType<Health>();

        // Stats of the player when first spawned into the game world

        currentOxygen = maxOxygen;
    }

    void Update()
    {
        // The oxygen UI bar its sprite values (full to empty)
        OxygenUI.sprite = OxygenBar[Mathf.FloorToInt(currentOxygen)];

        // How fast the player's oxygen bar depletes
        // Oxygen falls by damageOxygen per second. At 1 per second a full 99 empties in 99 seconds.
        currentOxygen -= damageOxygen * Time.deltaTime;


        // Either cannot go beohnd, or below 0, these values
        if (currentOxygen > maxOxygen)
        {
            currentOxygen = maxOxygen;
        }

        if (currentOxygen < 0)
        {
            currentOxygen = 0;
        }
    }
}
