/*
 * The game's sounds; AudioManager loads each clip by the member's name. None plays nothing on
 * clicks and is the default of UIEventListener's click sound.
 */
public enum AudioSoundType
{
    None,
    bg,
    BG2,
    tongguan,
    Failed,
    wanan,
    goods_get,
    yidong_shiban_duan,
    canjiao_a,
}
