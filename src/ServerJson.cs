/*
 * Plain classes shaped like server JSON responses, with snake_case member names equal to the JSON
 * keys so deserialization can fill them by name. ServerDataRoot<T> is the common envelope of code,
 * message and data, and ServerPageData<T> describes one page of a list. The other classes are
 * record, user, organisation, distributor and unread-count payloads nested inside them.
 */
using System.Collections.Generic;

/// <summary>
/// data holds only this page's items, and current_page against last_page tells a caller whether
/// more pages remain.
/// </summary>
public class ServerPageData<T> {
    public int current_page { get; set; }
    public List<T> data { get; set; }
    public int from { get; set; }
    public int last_page { get; set; }
    public string next_page_url { get; set; }
    public string path { get; set; }
    public int per_page { get; set; }
    public string prev_page_url { get; set; }
    public int to { get; set; }
    public int total { get; set; }
}
/// <summary>
/// A concrete envelope whose data is a list of string key/value pairs rather than a generic
/// payload.
/// </summary>
public class AppInfo {
    public int code { get; set; }
    public string message { get; set; }
    public List<AppInfoKeyValue> data { get; set; }
}
public class Ad {
    public int id { get; set; }
    public string content { get; set; }
    public string link { get; set; }
    public int order { get; set; }
    public string create_at { get; set; }
    public string update_at { get; set; }

}
public class AppInfoKeyValue {
    public string key { get; set; }
    public string value { get; set; }
}
/// <summary>
/// Pairs a distributor id with its unread count.
/// </summary>
public class DistributorUnread {
    public int distributor_id { get; set; }
    public int unread_count { get; set; }
}
/// <summary>
/// Same shape as DistributorUnread, keyed by sender id instead.
/// </summary>
public class FriendUnread {
    public int sender_id { get; set; }
    public int unread_count { get; set; }
}
/// <summary>
/// Time values such as read_at and created_at stay strings, so no date parsing happens during
/// deserialization.
/// </summary>
public class SendHistoryItem {
    public int id { get; set; }
    public int house_id { get; set; }
    public int user_id { get; set; }
    public UserInfo user { get; set; }
    public UserInfo sender { get; set; }
    public string read_at { get; set; }
    public int sender_id { get; set; }
    public string created_at { get; set; }
}
public class ServerDataRoot<T> {
    public int code { get; set; }
    public string message { get; set; }
    public T data { get; set; }
}
/// <summary>
/// Uses public fields instead of properties, and both are filled the same way by name.
/// </summary>
public class ExpireData {
    public string expired_at;
    public string ucenter_id;
}
public class ServerRecordData { 
    public int id { get; set; }
    public string name { get; set; }
    public string content { get; set; }
    public string owner_type { get; set; }
    public UserInfo creator { get; set; }
    public int owner_id { get; set; }
    public int unread_house_shared_count { get; set; }
    public string created_at { get; set; }
    public string updated_at { get; set; }
    /// <summary>
    /// customer is a field rather than a property, and its type comes from RecordServerJson.
    /// </summary>
    public RecordServerJson.Customer customer;
}

public class AccountBase { 
    public int id { get; set; }
}
public class UserInfo {
    public int id { get; set; }
    public string username { get; set; }
    public string expired_at { get; set; }
    /// <summary>
    /// Nullable, so a JSON null leaves it null instead of 0. ExpireData carries the same key as a
    /// string.
    /// </summary>
    public int? ucenter_id { get; set; }
    public string recharged_at { get; set; }
    public string account_type { get; set; }
    public Organization organization { get; set; }
    public Distributor distributor { get; set; }
    public bool cc_order_enabled { get; set; }
}
public class Organization {
    public int id { get; set; }
    public string name { get; set; }
    public string cc_distributor_id { get; set; }
}
public class Distributor {
    public int id { get; set; }
    public int organization_id { get; set; }
    public string name { get; set; }
    public Organization organization { get; set; }
    public string cc_distributor_id { get; set; }
    public string deleted_at { get; set; }
    public string created_at { get; set; }
}
