/*
 * Wraps a player so that a play style change can be applied while the previous value stays
 * readable, and oldPlayStyle is 0 until SetPlayStyle runs.
 */
namespace Net {

    public class PlayerPlayStyleResultInfo {

        public PlayerBase player { get; private set; }

        public byte oldPlayStyle { get; private set; }

        public PlayerPlayStyleResultInfo(PlayerBase player) {
            oldPlayStyle = 0;
            this.player = player;
        }

        public void SetPlayStyle(byte playStyle) {
            oldPlayStyle = (byte)player.playStyle;
            player.playStyle = (PlayStyle)playStyle;
        }
    }
}
