/*
 * Contract for objects that can be picked up and dropped again.
 */
using UnityEngine;

public interface IPickeable  {

    void Pick();
    void Drop();

}
