/*
 * Lights the ball, strike and out indicators as rows of toggles. Each public method passes a count
 * to ApplyCount, so outs can be updated apart from balls and strikes.
 */
using UnityEngine;

public class GameInningInfoUI : UIBase {
    [SerializeField]
    UIToggle[]      toggle_Balls        = null;
    [SerializeField]
    UIToggle[]      toggle_Strikes      = null;
    [SerializeField]
    UIToggle[]      toggle_Outs         = null;


    // Public Methods
    public void Apply( int bCount, int sCount, int oCount ) {
        ApplyCount( ref toggle_Balls, bCount );
        ApplyCount( ref toggle_Strikes, sCount );
        ApplyCount( ref toggle_Outs, oCount );
    }

    public void ApplyBallsStrikes( int bCount, int sCount ) {
        ApplyCount( ref toggle_Balls, bCount );
        ApplyCount( ref toggle_Strikes, sCount );
    }
    public void ApplyOuts( int oCount ) {
        ApplyCount( ref toggle_Outs, oCount );
    }

    /// <summary>
    /// Turns on the first count toggles of a row and turns off the rest. With count 2 and four
    /// toggles, indexes 0 and 1 are on and 2 and 3 are off. A count of zero or less clears the row,
    /// and a count above the length lights every toggle.
    /// </summary>
    void ApplyCount( ref UIToggle[] toggles, int count ) {
        if( toggles != null ) {
            for( int i = 0 ; i < toggles.Length ; i++ ) {
                if( toggles[i] != null ) {
                    toggles[i].Set( i < count, true );
                }
            }
        }
    }
}
