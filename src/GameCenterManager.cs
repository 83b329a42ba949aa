/*
 * Gives GameCenterManagerGoogle's behaviour another class name, adding no members.
 */
using UnityEngine;

public class GameCenterManager : GameCenterManagerGoogle {
}
