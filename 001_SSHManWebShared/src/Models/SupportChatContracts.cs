/*
 * Defines the JSON shapes exchanged with a support chat. These are the start requests for
 * signed-in and anonymous users, the session returned for a chat, messages with attachment
 * summaries, segments, suggested actions and source links, and the send payload. Each property's
 * JSON name equals its C# name. String and list properties start empty rather than null when built
 * with the parameterless constructor. Each full constructor assigns its arguments as given,
 * without null checks, so a null passed there replaces the empty default.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

/// <summary>
/// Start request for a signed-in user: tenant and user identity plus product, tool, priority,
/// locale and page URL.
/// </summary>
public class SupportChatStartRequestModel
{
    [JsonPropertyName("TenantID")]
    public string TenantID { get; set; } = string.Empty;

    [JsonPropertyName("UserObjectID")]
    public string UserObjectID { get; set; } = string.Empty;

    [JsonPropertyName("UserDisplayName")]
    public string UserDisplayName { get; set; } = string.Empty;

    [JsonPropertyName("UserEmail")]
    public string UserEmail { get; set; } = string.Empty;

    /// <summary>
    /// Defaults to false when absent from JSON.
    /// </summary>
    [JsonPropertyName("UserEmailVerified")]
    public bool UserEmailVerified { get; set; }

    [JsonPropertyName("Product")]
    public SupportProduct Product { get; set; }

    [JsonPropertyName("ToolName")]
    public string ToolName { get; set; } = string.Empty;

    [JsonPropertyName("Priority")]
    public SupportPriority Priority { get; set; }

    [JsonPropertyName("Locale")]
    public string Locale { get; set; } = string.Empty;

    [JsonPropertyName("PageUrl")]
    public string PageUrl { get; set; } = string.Empty;

    public SupportChatStartRequestModel()
    {
    }

    public SupportChatStartRequestModel(
        string tenantID,
        string userObjectID,
        string userDisplayName,
        string userEmail,
        bool userEmailVerified,
        SupportProduct product,
        string toolName,
        SupportPriority priority,
        string locale,
        string pageUrl)
    {
        TenantID = tenantID;
        UserObjectID = userObjectID;
        UserDisplayName = userDisplayName;
        UserEmail = userEmail;
        UserEmailVerified = userEmailVerified;
        Product = product;
        ToolName = toolName;
        Priority = priority;
        Locale = locale;
        PageUrl = pageUrl;
    }
}

/// <summary>
/// Session data for a started chat. PublicTicketNumber and ExpiresDate default to 0 and
/// DateTimeOffset.MinValue when missing from JSON.
/// </summary>
public class SupportChatSessionModel
{
    [JsonPropertyName("PublicTicketNumber")]
    public long PublicTicketNumber { get; set; }

    [JsonPropertyName("SessionToken")]
    public string SessionToken { get; set; } = string.Empty;

    [JsonPropertyName("ChatServiceUrl")]
    public string ChatServiceUrl { get; set; } = string.Empty;

    [JsonPropertyName("ExpiresDate")]
    public DateTimeOffset ExpiresDate { get; set; }

    [JsonPropertyName("ContactEmailMasked")]
    public string ContactEmailMasked { get; set; } = string.Empty;

    [JsonPropertyName("ContactEmailVerified")]
    public bool ContactEmailVerified { get; set; }

    [JsonPropertyName("IsAnonymous")]
    public bool IsAnonymous { get; set; }

    public SupportChatSessionModel()
    {
    }

    public SupportChatSessionModel(
        long publicTicketNumber,
        string sessionToken,
        string chatServiceUrl,
        DateTimeOffset expiresDate,
        string contactEmailMasked,
        bool contactEmailVerified,
        bool isAnonymous)
    {
        PublicTicketNumber = publicTicketNumber;
        SessionToken = sessionToken;
        ChatServiceUrl = chatServiceUrl;
        ExpiresDate = expiresDate;
        ContactEmailMasked = contactEmailMasked;
        ContactEmailVerified = contactEmailVerified;
        IsAnonymous = isAnonymous;
    }
}

/// <summary>
/// Start request for an anonymous visitor. It has no tenant or user fields, only product, page,
/// locale and a bot protection token string.
/// </summary>
public class SupportChatAnonymousStartModel
{
    [JsonPropertyName("Product")]
    public SupportProduct Product { get; set; }

    [JsonPropertyName("BotProtectionToken")]
    public string BotProtectionToken { get; set; } = string.Empty;

    [JsonPropertyName("PageUrl")]
    public string PageUrl { get; set; } = string.Empty;

    [JsonPropertyName("Locale")]
    public string Locale { get; set; } = string.Empty;

    public SupportChatAnonymousStartModel()
    {
    }

    /// <summary>
    /// Parameter order differs from property order: the token comes before the product.
    /// </summary>
    public SupportChatAnonymousStartModel(
        string botProtectionToken,
        SupportProduct product,
        string pageUrl,
        string locale)
    {
        BotProtectionToken = botProtectionToken;
        Product = product;
        PageUrl = pageUrl;
        Locale = locale;
    }
}

public class SupportChatMessageModel
{
    [JsonPropertyName("MessageID")]
    public string MessageID { get; set; } = string.Empty;

    [JsonPropertyName("AuthorType")]
    public SupportChatAuthorType AuthorType { get; set; }

    [JsonPropertyName("AuthorName")]
    public string AuthorName { get; set; } = string.Empty;

    [JsonPropertyName("Text")]
    public string Text { get; set; } = string.Empty;

    /// <summary>
    /// Holds only file name and size for each attachment. SupportChatSendModel refers to
    /// attachments by ID instead.
    /// </summary>
    [JsonPropertyName("Attachments")]
    public List<SupportChatAttachmentSummaryModel> Attachments { get; set; } = new();

    [JsonPropertyName("Segments")]
    public List<SupportTextSegmentModel> Segments { get; set; } = new();

    [JsonPropertyName("DateCreated")]
    public DateTimeOffset DateCreated { get; set; }

    [JsonPropertyName("IsFlaggedIncorrect")]
    public bool IsFlaggedIncorrect { get; set; }

    [JsonPropertyName("SuggestedActions")]
    public List<SupportChatSuggestedActionModel> SuggestedActions { get; set; } = new();

    [JsonPropertyName("SourceLinks")]
    public List<SupportChatSourceLinkModel> SourceLinks { get; set; } = new();

    public SupportChatMessageModel()
    {
    }

    /// <summary>
    /// Lists are stored by reference, not copied, so later changes to the caller's lists show up in
    /// the message. A null list replaces the empty default.
    /// </summary>
    public SupportChatMessageModel(
        string messageID,
        SupportChatAuthorType authorType,
        string authorName,
        string text,
        List<SupportChatAttachmentSummaryModel> attachments,
        List<SupportTextSegmentModel> segments,
        DateTimeOffset dateCreated,
        bool isFlaggedIncorrect,
        List<SupportChatSuggestedActionModel> suggestedActions,
        List<SupportChatSourceLinkModel> sourceLinks)
    {
        MessageID = messageID;
        AuthorType = authorType;
        AuthorName = authorName;
        Text = text;
        Attachments = attachments;
        Segments = segments;
        DateCreated = dateCreated;
        IsFlaggedIncorrect = isFlaggedIncorrect;
        SuggestedActions = suggestedActions;
        SourceLinks = sourceLinks;
    }
}

public class SupportChatSuggestedActionModel
{
    [JsonPropertyName("Title")]
    public string Title { get; set; } = string.Empty;

    [JsonPropertyName("Value")]
    public string Value { get; set; } = string.Empty;

    public SupportChatSuggestedActionModel()
    {
    }

    public SupportChatSuggestedActionModel(string title, string value)
    {
        Title = title;
        Value = value;
    }
}

public class SupportChatSourceLinkModel
{
    [JsonPropertyName("Title")]
    public string Title { get; set; } = string.Empty;

    [JsonPropertyName("Url")]
    public string Url { get; set; } = string.Empty;

    public SupportChatSourceLinkModel()
    {
    }

    public SupportChatSourceLinkModel(string title, string url)
    {
        Title = title;
        Url = url;
    }
}

public class SupportChatSendModel
{
    [JsonPropertyName("Text")]
    public string Text { get; set; } = string.Empty;

    [JsonPropertyName("AttachmentIDs")]
    public List<string> AttachmentIDs { get; set; } = new();

    public SupportChatSendModel()
    {
    }

    /// <summary>
    /// Passes a new empty list, so AttachmentIDs is not null for text-only sends.
    /// </summary>
    public SupportChatSendModel(string text)
        : this(text, new List<string>())
    {
    }

    /// <summary>
    /// The given list is kept by reference; a null list replaces the empty default.
    /// </summary>
    public SupportChatSendModel(string text, List<string> attachmentIDs)
    {
        Text = text;
        AttachmentIDs = attachmentIDs;
    }
}

public class SupportChatAttachmentSummaryModel
{
    [JsonPropertyName("FileName")]
    public string FileName { get; set; } = string.Empty;

    [JsonPropertyName("SizeBytes")]
    public long SizeBytes { get; set; }

    public SupportChatAttachmentSummaryModel()
    {
    }

    public SupportChatAttachmentSummaryModel(string fileName, long sizeBytes)
    {
        FileName = fileName;
        SizeBytes = sizeBytes;
    }
}
