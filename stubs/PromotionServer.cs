// Stand-in for the promotion server, an ad service that names another game to show in the menu: each
// request answers the next game of the list that the host fills, or nothing while the list is empty.
using System.Collections.Generic;
using UnityEngine;

public class PromotionGame
{
    public string gameId;
    public Sprite icon;
}

public static class PromotionServer
{
    public static readonly List<PromotionGame> games = new List<PromotionGame>();
    static int next;

    public static PromotionGame Request() => games.Count == 0 ? null : games[next++ % games.Count];
}
