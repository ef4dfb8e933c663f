/*
 * Plain data holder pairing an ElementInfo with grid coordinates and an explosion counter.
 */
using UnityEngine;

public class Node {
    public ElementInfo elementInfo;
    public int xPos;
    public int yPos;
    public int countForExplosion;
}
