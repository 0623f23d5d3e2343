/*
 * Names five AI creature kinds; declaration order fixes each one's integer value.
 */
using UnityEngine;

public enum AIid {
    MOUSE,
    SNAKE,
    SQUIRREL,
    WOLF,
    BADGER
}
