/*
 * Contract for anything that can take an integer amount of damage.
 */
using UnityEngine;

public interface IDamageable {

    void Damage(int amount);

}
