using UnityEngine;

public class Health : MonoBehaviour
{
    // The player's stats. Sleep restores them up to their max values; OxygenSupply and HUDMenu look this up.
    public float currentHealth;
    public float maxHealth = 100f;
    public float currentFatigue;
    public float maxFatigue = 100f;
    public float currentSanity;
    public float maxSanity = 100f;
    public float currentThirst;
    public float currentHunger;
}
