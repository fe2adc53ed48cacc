/*
 * Activity records arrive in an envelope with a status code, error flag and message. Each record
 * carries term fields plus a nested itinerary.
 */
using System;

[Serializable]
public class Activities
{
    public int code;
    public bool error;
    public Activity[] data;
    public string message;

}

[Serializable]
public class Activity
{
    public int term_id;
    public string name;
    public string slug;
    public string taxonomy;
    public string term_taxonomy_id;
    public ActivityItinerary itinerarios;
}
