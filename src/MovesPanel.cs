/*
 * Shows the remaining move count from the shared game logic, either alone or as "remaining/max".
 * It also tweens a progress slider toward the fraction of the move limit and fires warning effects
 * when moves run low. Other code must call Sync whenever moves change, and SetLimit supplies the
 * limit the slider is measured against. Clicking the panel opens the add-moves spell popup.
 */
using UnityEngine;
using System;
using System.Linq;

public class MovesPanel : MonoBehaviour
{
    public UILabel leftMoves;
    public TextMesh leftMovesTextMesh;
    public UISprite progress;
    public int WarnWhenMoves;
    public UISprite WarningObject;
    public ParticleSystem WarningParticles;
    public int WarningParticlesEmitRate = 1;
    private int movesLeftMax;
    internal int MoveLimit = -1;
    public bool simple = true;
    public int AdditionalMovesKoef;

    public void Sync() {
        // AdditionalMovesKoef is subtracted from the displayed count and the result is clamped at
        // zero; for example, 12 moves left with a koef of 3 shows "9".
        int x = The.gameLogic.LeftMoves - AdditionalMovesKoef;
        if(x < 0) x = 0;
        
        string text = System.Math.Max( 0, x ).ToString();
        // movesLeftMax only grows, keeping the highest raw LeftMoves seen across calls, so
        // non-simple mode shows something like "9/15".
        movesLeftMax = System.Math.Max( The.gameLogic.LeftMoves, movesLeftMax );
        if ( !simple ) {
            text = text + "/" + movesLeftMax;
        }
        if ( leftMoves != null ) {
            leftMoves.text = text;
        }
        if ( leftMovesTextMesh != null ) {
            leftMovesTextMesh.text = text;
        }
        // A limit of zero is skipped to avoid an infinite ratio; with 10 moves left and a limit of
        // 20, width is 50 and the slider tweens to 0.5 over 0.2 seconds.
        if ( progress != null && MoveLimit != 0 ) {
            float width = ( The.gameLogic.LeftMoves*100f ) / MoveLimit;
            TweenSliderValue.Begin( progress.gameObject, 0.2f, width / 100f, null, null );
        }
        // Warnings run only while the panel is active and the game is unfinished. They repeat on
        // every Sync at or below the threshold, not just once.
        if ( WarnWhenMoves != 0 && gameObject.activeSelf && !The.gameLogic.gameFinished && WarnWhenMoves > 0 ) {
            Debug.Log( "Moves warning" );
            if ( The.gameLogic.LeftMoves <= WarnWhenMoves ) {
                if ( WarningObject != null ) {
                    UIUtils.AnimateGhost( WarningObject.gameObject, 3f, 0.5f, null, null );
                }
                if ( WarningParticles != null ) {
                    WarningParticles.Emit( WarningParticlesEmitRate );
                }
            }
        }
    }

    public void SetLimit( int limit ) {
        MoveLimit = limit;
    }

    void OnClick() {
        SpellPopup.ShowPopup( SpellKind.AddMoves, null, true, false, true );
    }
}
