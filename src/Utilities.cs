/// <summary>
/// Per-trip utility options, all kept as strings, plus an array of Tab entries used for custom
/// itinerary tabs.
/// </summary>
[System.Serializable]
public class Utilities 
{
    public string wp_travel_trip_checkout_page_info;
    public string wp_travel_trip_checkout_page_info_label;
    public string wp_travel_utils_use_global_faq_for_trip;
    public string wp_travel_utils_use_trip_faq_for_trip;
    public Tab[] wp_travel_itinerary_custom_tab_cnt_;
    public string wp_travel_trip_code;
}
