/*
 * Toggles and queries the favorite state of auction players through the AuctionManager singleton,
 * and opens the player recruit scene on a chosen player. ApplyFavoritePlayer sends the add or
 * remove request and updates the local favorite set. It then shows a result message and refreshes
 * the auction view when that view is listing favorites. SearchPlayerOtherScene and OnAuctonMove
 * both reset the recruit info's player list to a single ID before loading PlayerRecruitScene.
 */
using System;

namespace Auction.App
{
    internal static class Utility
    {
        /// <summary>
        /// Resolves the singleton on every access instead of caching it, so callers get whatever
        /// instance Singleton currently holds.
        /// </summary>
        public static AuctionManager auctionMgr
        {
            get
            {
                return Singleton<AuctionManager>.Inst;
            }
        }

        /// <summary>
        /// Returns the favorite state after the toggle, read back from the manager rather than
        /// assumed: true if the player ends up a favorite, false otherwise.
        /// </summary>
        public static bool ApplyFavoritePlayer(int playerID)
        {
            // The send call comes first and the local set is updated right after it in the same
            // step.
            if (Utility.auctionMgr.IsFavorite(playerID))
            {
                Net.GProtocol.OnSend_N_AUCTION_FAVORITE_REMOVE(playerID);
                Utility.auctionMgr.RemoveFavorite(playerID);
            }
            else
            {
                Net.GProtocol.OnSend_N_AUCTION_FAVORITE_ADD(playerID);
                Singleton<UserBase>.Inst.InitPrevExchange();
                Log.LogSystem.OnSend_Bookmark_Log(playerID);
                Utility.auctionMgr.AddFavorite(playerID);
            }

            bool result = Utility.auctionMgr.IsFavorite(playerID);
            // Picks one of two message codes by the new state and shows it for 1.5 seconds.
            MessageUI.Active(result ? 933111 : 933112, 1.5f, true, false, null, true);

            PlayerRecruitScene playerRecruitScene = AppScene.scene as PlayerRecruitScene;
            if (Utility.NotEqual(null, playerRecruitScene))
            {
                PlayerRecruitAuctionScene playerRecruitAuctionScene = playerRecruitScene.sceneMgr.currentObject as PlayerRecruitAuctionScene;
                // Re-entering the current Favorite state rebuilds that view so the toggled player
                // appears or disappears; other states are left alone.
                if (playerRecruitAuctionScene != null && playerRecruitAuctionScene.currStat == PlayerRecruit.AuctionState.Favorite)
                {
                    playerRecruitAuctionScene.ChangeState(playerRecruitAuctionScene.currStat);
                }
            }
            return result;
        }

        public static bool IsFavorite(int playerID)
        {
            return Utility.auctionMgr.IsFavorite(playerID);
        }

        public static void AddFavorite(int playerID)
        {
            Utility.auctionMgr.AddFavorite(playerID);
        }

        public static void RemoveFavorite(int playerID)
        {
            Utility.auctionMgr.RemoveFavorite(playerID);
        }

        public static void SearchPlayerOtherScene(int uID)
        {
            // A non-positive ID skips the card lookup and is handled like an unknown card.
            PlayerBase playerBase = (0 < uID) ? Singleton<CardManager>.Inst.FindCard(uID) : null;
            if (playerBase == null)
            {
                MessageUI.Active(933097, 3f, true, false, null, true);
                return;
            }

            // Clearing first leaves this one ID as the whole list; the scene loads only if the add
            // succeeds.
            Singleton<AuctionManager>.Inst.recruitInfo.ClearListPlayerID();
            if (Singleton<AuctionManager>.Inst.recruitInfo.AddListPlayerID(playerBase.playerID))
            {
                AppScene.Load(SceneType.PlayerRecruitScene, 1, false);
            }
        }

        public static void OnAuctonMove(int playerID)
        {
            Singleton<AuctionManager>.Inst.recruitInfo.ClearListPlayerID();
            if (Singleton<AuctionManager>.Inst.recruitInfo.AddListPlayerID(playerID))
            {
                AppScene.Load(SceneType.PlayerRecruitScene, 1, false);
            }
        }

        /// <summary>
        /// Uses UnityEngine.Object's overloaded inequality, which also treats a destroyed object as
        /// equal to null.
        /// </summary>
        internal static bool NotEqual(UnityEngine.Object a, UnityEngine.Object b)
        {
            return a != b;
        }
    }
}
