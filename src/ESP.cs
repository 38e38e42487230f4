/// <summary>
/// Spanish labels. Every UIText key needs an entry here.
/// </summary>
public class ESP : Dictionary {

    public override void Create() {
        d[UIText.PLAY] = "JUGAR";
        d[UIText.BACK] = "ATRÁS";
        d[UIText.BEST] = "RÉCORD";
        d[UIText.BUY] = "COMPRAR";
        d[UIText.COINS] = "MONEDAS";
        d[UIText.GIFTS] = "REGALOS";
        d[UIText.ITEM_PURCHASE_NO_MONEY] = "¡No tienes suficiente dinero para comprarlo!";
        d[UIText.ITEM_PURCHASE_SUCCESS] = "¡Compra realizada!";
        d[UIText.LOADING] = "cargando...";
        d[UIText.MORE_GAMES] = "MÁS JUEGOS";
        d[UIText.MUSIC] = "MÚSICA";
        d[UIText.NEXT] = "SIGUIENTE";
        d[UIText.SETTINGS] = "AJUSTES";
        d[UIText.STEERING] = "DIRECCIÓN";
        d[UIText.TOP_PLAYERS] = "MEJORES JUGADORES";
        d[UIText.WHATS_NEW] = "NOVEDADES";
        d[UIText.OWNED] = "COMPRADO";
        d[UIText.TAP_TO_START] = "Toca para empezar";
        d[UIText.YOU_DIED] = "¡Has muerto!";
        d[UIText.HIGHSCORE] = "MAX adelantamientos";
        d[UIText.CLOSE_OVERTAKES] = "adelantamientos arriesgados";
        d[UIText.GAME_PAUSED] = "Pausa";
        d[UIText.GAME_OVER] = "Fin del juego";
        d[UIText.PLEASE_WAIT] = "espera, por favor";
        d[UIText.SERVICE_UNAVAILABLE] = "¡El servicio no está disponible ahora!";
        d[UIText.VIDEO] = "VÍDEO";
        d[UIText.CONGRATS_YOU_CLAIMED_A_REWARD] = "¡Felicidades! Has conseguido";
        d[UIText.HAVING_FUN] = "¿Te diviertes?";
        d[UIText.RATE_THE_GAME] = "Déjanos una buena valoración :)";
        d[UIText.CLOSE] = "Cerrar";
        d[UIText.RATE] = "Valorar";
        d[UIText.MONEY_EARNED] = "Ganancias";
        d[UIText.TOTAL_CLOSE_CALLS] = "Total de adelantamientos";
    }
}
