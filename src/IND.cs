/// <summary>
/// Fills the shared Hashtable with the label set picked when UILocalizator receives the code "IND".
/// Create is called by the Dictionary constructor right after the table is allocated and writes
/// exactly one entry per UIText member, which TextTranslator components then read through GetString
/// and write into their Text. Assigning a key twice would keep only the later string, and an
/// omitted key would make GetString return null, so the affected label would receive null.
/// </summary>
public class IND : Dictionary {

    public override void Create() {
        d[UIText.PLAY] = "MULAI";
        d[UIText.BACK] = "KEMBALI";
        d[UIText.BEST] = "REKAM";
        d[UIText.BUY] = "BELI";
        d[UIText.COINS] = "KOIN";
        d[UIText.GIFTS] = "HADIAH";
        d[UIText.ITEM_PURCHASE_NO_MONEY] = "Uang tidak mencukupi untuk membeli ini!";
        d[UIText.ITEM_PURCHASE_SUCCESS] = "Pembelian berhasil!";
        d[UIText.LOADING] = "memuat...";
        d[UIText.MORE_GAMES] = "LEBIH BANYAK PERMAINAN";
        d[UIText.MUSIC] = "MUSIK";
        d[UIText.NEXT] = "BERIKUTNYA";
        d[UIText.SETTINGS] = "PENGATURAN";
        d[UIText.STEERING] = "PENYETIRAN";
        d[UIText.TOP_PLAYERS] = "PEMAIN TOP";
        d[UIText.WHATS_NEW] = "YANG BARU";
        d[UIText.OWNED] = "YANG DIBELI";
        d[UIText.TAP_TO_START] = "Klik untuk memulai!";
        d[UIText.YOU_DIED] = "Kamu mati!";
        d[UIText.HIGHSCORE] = "Susulan MAKS";
        d[UIText.CLOSE_OVERTAKES] = "susulan dekat";
        d[UIText.GAME_PAUSED] = "Pause";
        d[UIText.GAME_OVER] = "Permainan berakhir";
        d[UIText.PLEASE_WAIT] = "mohon tunggu";
        d[UIText.SERVICE_UNAVAILABLE] = "Layanan sementara tidak tersedia!";
        d[UIText.VIDEO] = "VIDEO";
        d[UIText.CONGRATS_YOU_CLAIMED_A_REWARD] = "Selamat! Kamu telah mendapatkan";
        d[UIText.HAVING_FUN] = "Bersenang-senang?";
        d[UIText.RATE_THE_GAME] = "Tinggalkan rating yang bagus :)";
        d[UIText.CLOSE] = "Tutup";
        d[UIText.RATE] = "Menilai";
        d[UIText.MONEY_EARNED] = "Pendapatan";
        d[UIText.TOTAL_CLOSE_CALLS] = "Total susulan";
    }
}
