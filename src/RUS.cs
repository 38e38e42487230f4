/// <summary>
/// Holds the labels used after the "RUS" code is chosen, whether at startup from the saved setting
/// or through a language button. Like the other tables, its Create stores one string for each of
/// the 33 UIText keys in the Hashtable that the base constructor has just built, and lookups cast
/// the entry back to string. Adding a UIText member means adding a line here, since GetString has
/// no fallback to another table.
/// </summary>
public class RUS : Dictionary{
	
	public override void Create() {
		d[ UIText.PLAY ] = "играть";
		d[ UIText.BACK ] = "назад";
		d[ UIText.BEST ] = "рекорд";
		d[ UIText.BUY ] = "купить";
		d[ UIText.COINS ] = "монеты";
		d[ UIText.GIFTS ] = "дары";
		d[ UIText.ITEM_PURCHASE_NO_MONEY ] = "Недостаточно денег!";
		d[ UIText.ITEM_PURCHASE_SUCCESS ] = "купленный!";
		d[ UIText.LOADING ] = "загрузка...";
		d[ UIText.MORE_GAMES ] = "больше игр";
		d[ UIText.MUSIC] = "Музыка";
		d[ UIText.NEXT ] = "вперед";
		d[ UIText.SETTINGS ] = "настройки";
		d[ UIText.STEERING ] = "управление";
		d[ UIText.TOP_PLAYERS ] = "Лучшие игроки";
		d[ UIText.WHATS_NEW ] = "Что нового";
		d[ UIText.OWNED ] = "купленный";
		d[ UIText.TAP_TO_START ] = "Нажмите и перейти!";
		d[ UIText.YOU_DIED ] = "умер!";
		d[ UIText.HIGHSCORE ] = "макс обгоняет";
		d[ UIText.CLOSE_OVERTAKES ] = "волосок";
		d[ UIText.GAME_PAUSED ] = "Пауза";
		d[ UIText.GAME_OVER ] = "игра закончена";
		d[ UIText.PLEASE_WAIT ] = "Пожалуйста, подождите";
		d[ UIText.SERVICE_UNAVAILABLE ] = "Нет в наличии в данный момент!";
		d[ UIText.VIDEO ] = "видео";
		d[ UIText.CONGRATS_YOU_CLAIMED_A_REWARD ] = "зарабатывание";
		d[ UIText.HAVING_FUN ] = "Игра хорошо?";
		d[ UIText.RATE_THE_GAME ] = "Оставьте хорошую оценку :)";
		d[ UIText.CLOSE ] = "Закрыть";
		d[ UIText.RATE ] = "Оцените";
		d[ UIText.MONEY_EARNED ] = "прибыль";
		d[ UIText.TOTAL_CLOSE_CALLS ] = "настигает";
	}
}
