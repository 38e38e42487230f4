/*
 * Base for the language tables: the constructor allocates the Hashtable and then calls the
 * subclass's Create to fill it, keyed by UIText values.
 */
using System.Collections;

public abstract class Dictionary{
    public enum UIText { PLAY, TOP_PLAYERS, MORE_GAMES, WHATS_NEW, SETTINGS, GIFTS, MUSIC, STEERING, BEST, COINS, BACK, NEXT, BUY,    ITEM_PURCHASE_SUCCESS,    ITEM_PURCHASE_NO_MONEY,    LOADING,    OWNED,    TAP_TO_START,    YOU_DIED,    HIGHSCORE, CLOSE_OVERTAKES,    GAME_PAUSED,    GAME_OVER,    PLEASE_WAIT,SERVICE_UNAVAILABLE,VIDEO,CONGRATS_YOU_CLAIMED_A_REWARD,HAVING_FUN,RATE_THE_GAME,CLOSE,RATE,MONEY_EARNED, TOTAL_CLOSE_CALLS };

    public Hashtable d;

    public abstract void Create();
    
    public Dictionary(){
        d = new Hashtable();
        Create();
    }

    public string GetString(UIText uiText){
        // The stored object is cast back; a key with no entry gives null.
        return (string)d[uiText];
    }

}
