/*
 * Declares plain data classes with public fields and no methods, so nothing here validates, orders
 * or converts values; that is left to the code that fills or reads the instances.
 */
using UnityEngine;

/// <summary>
/// Holds a nick with an integer score, plus an integer del whose meaning is set by the callers.
/// </summary>
public class fame_list_sort1_entry
{
    public string nick;
    public int score;
    public int del;
}

/// <summary>
/// Extends the same nick and score pair with integer index and count fields.
/// </summary>
public class fame_list_sort2_entry
{
    public int index;
    public string nick;
    public int score;
    public int count;
}

/// <summary>
/// Every field is a string, so counts, score and game time are held as text and need parsing before
/// arithmetic.
/// </summary>
public class post_score_entry
{
    public string p_score;
    public string p_item1_use_cnt;
    public string p_item2_use_cnt;
    public string p_item3_use_cnt;
    public string p_item4_use_cnt;
    public string p_cnt1;
    public string p_cnt2;
    public string p_cnt3;
    public string p_gametime;
    public string p_game_ver;
    public string p_ndate_value;
}

/// <summary>
/// All four fields are strings, including p_id.
/// </summary>
public class world_adv_entry
{
    public string p_id;
    public string p_game_type;
    public string p_title;
    public string p_contents;
}

public class world_best_entry
{
    public string p_score;
    public string p_device_type;
    public string p_update_date;
    public string p_nick;
    public string p_image;
    public string p_image_small;
    public string p_font_type;
    public string p_hack_user;
    public string p_rank;
}

/// <summary>
/// Holds five nick, score and font triples in place order from first to fifth, keyed by p_year and
/// p_month, all as text.
/// </summary>
public class world_fame_entry
{
    public string p_id;
    public string p_year;
    public string p_month;
    public string p_first_nick;
    public string p_first_score;
    public string p_first_font;
    public string p_second_nick;
    public string p_second_score;
    public string p_second_font;
    public string p_third_nick;
    public string p_third_score;
    public string p_third_font;
    public string p_fourth_nick;
    public string p_fourth_score;
    public string p_fourth_font;
    public string p_fifth_nick;
    public string p_fifth_score;
    public string p_fifth_font;
}

/// <summary>
/// Same fields as world_best_entry except that p_update_date is absent.
/// </summary>
public class world_rank_entry
{
    public string p_score;
    public string p_device_type;
    public string p_nick;
    public string p_image;
    public string p_image_small;
    public string p_font_type;
    public string p_hack_user;
    public string p_rank;
}
