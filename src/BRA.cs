/// <summary>
/// Brazilian Portuguese labels. Every UIText key needs an entry here.
/// </summary>
public class BRA : Dictionary {

    public override void Create() {
        d[UIText.PLAY] = "JOGAR";
        d[UIText.BACK] = "VOLTAR";
        d[UIText.BEST] = "RECORDE";
        d[UIText.BUY] = "COMPRAR";
        d[UIText.COINS] = "MOEDAS";
        d[UIText.GIFTS] = "PRESENTES";
        d[UIText.ITEM_PURCHASE_NO_MONEY] = "Dinheiro insuficiente para comprar!";
        d[UIText.ITEM_PURCHASE_SUCCESS] = "Compra realizada!";
        d[UIText.LOADING] = "carregando...";
        d[UIText.MORE_GAMES] = "MAIS JOGOS";
        d[UIText.MUSIC] = "MÚSICA";
        d[UIText.NEXT] = "PRÓXIMO";
        d[UIText.SETTINGS] = "CONFIGURAÇÕES";
        d[UIText.STEERING] = "DIREÇÃO";
        d[UIText.TOP_PLAYERS] = "MELHORES JOGADORES";
        d[UIText.WHATS_NEW] = "NOVIDADES";
        d[UIText.OWNED] = "COMPRADO";
        d[UIText.TAP_TO_START] = "Toque para começar";
        d[UIText.YOU_DIED] = "Você morreu!";
        d[UIText.HIGHSCORE] = "MAX ultrapassagens";
        d[UIText.CLOSE_OVERTAKES] = "ultrapassagens arriscadas";
        d[UIText.GAME_PAUSED] = "Pausado";
        d[UIText.GAME_OVER] = "Fim de jogo";
        d[UIText.PLEASE_WAIT] = "aguarde";
        d[UIText.SERVICE_UNAVAILABLE] = "Serviço indisponível no momento!";
        d[UIText.VIDEO] = "VÍDEO";
        d[UIText.CONGRATS_YOU_CLAIMED_A_REWARD] = "Parabéns! Você ganhou";
        d[UIText.HAVING_FUN] = "Está se divertindo?";
        d[UIText.RATE_THE_GAME] = "Deixe uma boa avaliação :)";
        d[UIText.CLOSE] = "Fechar";
        d[UIText.RATE] = "Avaliar";
        d[UIText.MONEY_EARNED] = "Ganhos";
        d[UIText.TOTAL_CLOSE_CALLS] = "Total de ultrapassagens";
    }
}
