/// <summary>
/// Plain data classes marked serializable so that Unity's serializer can read and write them, with
/// each public field name used as the JSON key. Trip is the largest shape and nests
/// FeaturedImageData, TripTabs, Itinerary, TripDuration, TImage, MapData, Inventory, Utilities and
/// GalleryItems. ActivityItinerary pairs a code with one Trip. Values come in mixed types, so some
/// prices and options are strings while others are int or bool.
/// </summary>
[System.Serializable]
public class ActivityItinerary
{
	public string code;
	public Trip trip;
}

[System.Serializable]
public class FeaturedImageData
{
	public int width;
	public int height;
	public string url;
	public string file;
	/// <summary>
	/// Holds the per-size versions of the featured image, each described by a TFileSize.
	/// </summary>
	public TSizes sizes;
}

[System.Serializable]
public class GalleryItems
{
	public GalleryItem[] items;
}

[System.Serializable]
public class Itinerary
{
	public string label;
	public string title;
	public string date;
	public string time;
	public string desc;
}

[System.Serializable]
public class TFileSize
{
	public string file;
	public int width;
	public int height;
	public string mime_type;
	public int filesize;
	public string url;
}

[System.Serializable]
public class TImage
{
	public int id;
	public string thumbnail;
}

[System.Serializable]
public class TripDuration
{
	/// <summary>
	/// The day and night counts are strings, so any arithmetic on them needs parsing first.
	/// </summary>
	public string days;
	public string nights;
	public string duration_format;
}

[System.Serializable]
public class TripTabs
{
	public Tab[] tabs;
}

[System.Serializable]
public class TSizes
{
	/// <summary>
	/// These field names match the size keys in the JSON, so renaming one stops it from being
	/// filled.
	/// </summary>
	public TFileSize medium;
	public TFileSize thumbnail;
	public TFileSize wp_travel_thumbnail;
}

[System.Serializable]
public class Trip
{
	public string trip_video_code;
	public int[] trip_pickup_points;
	/// <summary>
	/// The minimum and highest prices are strings, while trip_price and regular_price below are
	/// ints.
	/// </summary>
	public string min_checkout_price;
	public string pricing_type;
	public string custom_booking_type;
	public string custom_booking_form;
	public string custom_booking_link;
	public string custom_booking_link_text;
	public bool custom_booking_link_open_in_new_tab;
	public string highest_price;
	public string enable_pax_all_pricing;
	public int[] pricings;
	public int trip_price;
	public int regular_price;
	public bool enable_sale;
	public FeaturedImageData featured_image_data;
	public bool has_extras;
	public string reviews;
	public int id;
	public string title;
	public string url;
	public string trip_code;
	public string use_global_tabs;
	public TripTabs trip_tabs;
	public string trip_overview;
	public string trip_include;
	public string trip_exclude;
	public string trip_outline;
	public Itinerary[] itineraries;
	public string[] faqs;
	public string[] trip_faqs;
	public string use_global_trip_enquiry_option;
	public string enable_trip_enquiry_option;
	public MapData map_data;
	public TripDuration trip_duration;
	public int group_size;
	public string minimum_partial_payout_use_global;
	public int[] minimum_partial_payout_percent;
	public bool is_fixed_departure;
	public TImage[] gallery;
	/// <summary>
	/// The leading underscore is part of the key the serializer matches, so the name must stay as
	/// it is.
	/// </summary>
	public string _thumbnail_id;
	public int[] downloads;
	public int[] email_downloads;
	public string itinerary_downloads;
	public string send_itinerary_pdf;
	public string cuttOffTime;
	public int[] selected_guides;
	public Inventory inventory;
	public Utilities utilities;
	public GalleryItems advanced_gallery;
}
