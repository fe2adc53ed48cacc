/// <summary>
/// Trip inventory settings. Most options and flags are strings, not bools. The custom maximum pax
/// and inventory size are the only integer fields.
/// </summary>
[System.Serializable]
public class Inventory 
{
    public string enable_trip_inventory;
    public string status_column_enable;
    public string wp_travel_inventory_pax_limit_type;
    public string wp_travel_inventory_sold_out_action;
    public int wp_travel_inventory_custom_max_pax;
    public int wp_travel_inventory_size;
    public string wp_travel_inventory_sold_out_message;
    public string wp_travel_inventory_status_message_format;
    public string inventory_counts_paid_only;
}
