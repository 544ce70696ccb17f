using UnityEngine;
using UnityEngine.UI;

public class PowerSupply : MonoBehaviour
{
    public Sprite[] PowerBar; //SpriteUI used to display player's power remaining status
    public Image PowerUI;

    private PlayerController player;

    public float currentPower;
    public float maxPower = 99f;
    public float damagePower = 1f;

    private void Awake()
    {
        // Finds the player script
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();

        // Stats of the player when first spawned into the game world
        currentPower = maxPower;
    }

    void Update()
    {
        // The power UI bar its sprite values (full to empty)
        PowerUI.sprite = PowerBar[Mathf.FloorToInt(currentPower)];

        // How fast the player's power bar depletes
        // Drains damagePower per second; at the defaults a full bar lasts 99 seconds.
        currentPower -= damagePower * Time.deltaTime;


        // Either cannot go beohnd, or below 0, these values
        if (currentPower > maxPower)
        {
            currentPower = maxPower;
        }

        if (currentPower < 0)
        {
            currentPower = 0;
        }
    }
}
