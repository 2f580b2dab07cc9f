namespace mduel
{
    // Packet ids and power ids as the readers in Game1.DrawMenusAndSessions.cs read them
    enum PacketTypes
    {
        SpawnBubble = 1,
        PowerUpPickUp = 11
    }

    /// <summary>
    /// Names are spelled like the power strings in bubble and player; keep them in step when
    /// renaming.
    /// </summary>
    enum ePowNames
    {
        none = 0,
        gun = 1,
        lightning = 2,
        grenade = 3,
        pMine = 4,
        sPuck = 5,
        aStrike = 6,
        tnt = 7,
        parachute = 8,
        pShield = 9,
        transport = 10,
        invisible = 11,
        abilitykill = 12,
        jumpboots = 13,
        platkill = 14,
        nuke = 15,
        skull = 16,
        freeze = 17,
        swap = 18
    }
}
