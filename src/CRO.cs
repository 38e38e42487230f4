/// <summary>
/// Supplies the UI labels for the "CRO" language code: UILocalizator constructs it, and the
/// Dictionary base constructor creates the Hashtable and then calls Create, which stores one string
/// under each of the 33 UIText keys. GetString later casts the stored value back to string, so a
/// key left out here would come back as null. Because Create runs inside the base constructor,
/// anything a CRO constructor body set would not yet be available to it.
/// </summary>
public class CRO : Dictionary {

    public override void Create() {
        d[UIText.PLAY] = "START";
        d[UIText.BACK] = "NATRAG";
        d[UIText.BEST] = "REKORD";
        d[UIText.BUY] = "KUPI";
        d[UIText.COINS] = "NOVAC";
        d[UIText.GIFTS] = "DAROVI";
        d[UIText.ITEM_PURCHASE_NO_MONEY] = "Nema dovoljno novca za kupnju!";
        d[UIText.ITEM_PURCHASE_SUCCESS] = "Kupnja uspjesna!";
        d[UIText.LOADING] = "ucitavanje...";
        d[UIText.MORE_GAMES] = "DRUGE IGRE";
        d[UIText.MUSIC] = "GLAZBA";
        d[UIText.NEXT] = "DALJE";
        d[UIText.SETTINGS] = "POSTAVKE";
        d[UIText.STEERING] = "UPRAVLJANJE";
        d[UIText.TOP_PLAYERS] = "TOP IGRACI";
        d[UIText.WHATS_NEW] = "STO JE NOVO";
        d[UIText.OWNED] = "KUPLJENO";
        d[UIText.TAP_TO_START] = "Klikni za pocetak";
        d[UIText.YOU_DIED] = "Poginuo si!";
        d[UIText.HIGHSCORE] = "MAX pretjecanja";
        d[UIText.CLOSE_OVERTAKES] = "opasnih pretjecanja";
        d[UIText.GAME_PAUSED] = "Pauza";
        d[UIText.GAME_OVER] = "Igra je gotova";
        d[UIText.PLEASE_WAIT] = "molim pricekaj";
        d[UIText.SERVICE_UNAVAILABLE] = "Usluga trenutno nije dostupna!";
        d[UIText.VIDEO] = "VIDEO";
        d[UIText.CONGRATS_YOU_CLAIMED_A_REWARD] = "Cestitam! Pokupio si";
        d[UIText.HAVING_FUN] = "Zabavljas se?";
        d[UIText.RATE_THE_GAME] = "Daj nam dobru ocjenu :)";
        d[UIText.CLOSE] = "Zatvori";
        d[UIText.RATE] = "Ocijeni";
        d[UIText.MONEY_EARNED] = "Zarada";
        d[UIText.TOTAL_CLOSE_CALLS] = "Ukupno pretjecanja";
    }
}
