/// <summary>
/// German labels. Every UIText key needs an entry here.
/// </summary>
public class GER : Dictionary{
	
	/// <summary>
	/// Called from the Dictionary base constructor after the Hashtable is made, so it runs before
	/// any GER constructor body; each assignment replaces whatever the same key held, so a repeated
	/// key keeps only its last string.
	/// </summary>
	public override void Create() {
		// A forgotten line still compiles but makes GetString return null for that key; the order
		// of these lines has no effect on lookups.
		d[ UIText.PLAY ] = "SPIELEN";
		d[ UIText.BACK ] = "Zurück";
		d[ UIText.BEST ] = "Highscore";
		d[ UIText.BUY ] = "Kauf";
		d[ UIText.COINS ] = "Geld";
		d[ UIText.GIFTS ] = "Geschenk";
		d[ UIText.ITEM_PURCHASE_NO_MONEY ] = "Nicht genug Geld!";
		d[ UIText.ITEM_PURCHASE_SUCCESS ] = "Kauf getan!";
		d[ UIText.LOADING ] = "Laden...";
		d[ UIText.MORE_GAMES ] = "Mehr Spiele";
		d[ UIText.MUSIC] = "Musik";
		d[ UIText.NEXT ] = "Auswahlen";
		d[ UIText.SETTINGS ] = "Einstellungen";
		d[ UIText.STEERING ] = "Lenkmodus";
		d[ UIText.TOP_PLAYERS ] = "Top-Spieler";
		d[ UIText.WHATS_NEW ] = "Nachrichten";
		d[ UIText.OWNED ] = "gekauft";
		d[ UIText.TAP_TO_START ] = "Lass uns spielen!";
		d[ UIText.YOU_DIED ] = "Du bist gestorben!";
		d[ UIText.HIGHSCORE ] = "Max Uberhohlmanover";
		d[ UIText.CLOSE_OVERTAKES ] = "Knappe Uberhohlmanover";
		d[ UIText.GAME_PAUSED ] = "Pause";
		d[ UIText.GAME_OVER ] = "Spiel ist aus";
		d[ UIText.PLEASE_WAIT ] = "Warten Sie mal";
		d[ UIText.SERVICE_UNAVAILABLE ] = "Der Service ist derzeit nicht verfügbar!";
		d[ UIText.VIDEO ] = "Video";
		d[ UIText.CONGRATS_YOU_CLAIMED_A_REWARD ] = "Sie verdiente";
		d[ UIText.HAVING_FUN ] = "Hast du Spaß?";
		d[ UIText.RATE_THE_GAME ] = "Hinterlassen Sie eine gute Bewertung :)";
		d[ UIText.CLOSE ] = "schließen";
		d[ UIText.RATE ] = "bewerte";
		d[ UIText.MONEY_EARNED ] = "Einnahmen";
		d[ UIText.TOTAL_CLOSE_CALLS ] = "Uberhohlmanover gesamt";
	}
}
