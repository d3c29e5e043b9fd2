/*
 * Serializable record of a race time, an animation time and type, and an x/y/z position.
 */
using System;

[Serializable]
public class GhostKey
{
    public float m_raceTime = 0;

    public float m_animTime = 0;

    public int m_animType = 0;

    public float m_posx = 0.0F;

    public float m_posy = 0.0F;

    public float m_posz = 0.0F;
}
