/*
 * Supplies the two browser pages shown at the end of an interactive sign-in.
 * MSALAuthenticationService.CreateSystemWebViewOptions hands SuccessMessage and ErrorMessage to
 * MSAL as the success and error HTML. MSAL serves that HTML to the browser once the redirect to
 * the local URI arrives. Both are complete standalone documents with their CSS in an inline style
 * block, so only the header logo image has to be fetched.
 */
namespace LocalClientSharedServices.Services
{
    /// <summary>
    /// Holds only constants, so both pages are fixed at compile time and cannot show details of a
    /// particular sign-in or error.
    /// </summary>
    public static class AuthenticationHtmlMessages
    {
        /// <summary>
        /// Success page: a centred card with a dark header holding the logo image and a content
        /// area. The content area has a 64-pixel inline SVG of a filled blue circle with a white
        /// checkmark stroke, a heading and a note that the page may be closed. A dark footer link
        /// closes the card. This is a C# verbatim string, so every double quote in the HTML is
        /// written as two, and a single one added while editing would end the string.
        /// </summary>
        public const string SuccessMessage = @"<!DOCTYPE html>
<html lang=""en"">
<head>
    <meta charset=""UTF-8"" />
    <meta name=""viewport"" content=""width=device-width, initial-scale=1.0"" />
    <title>Authentication Complete</title>
    <style>
        body {
            margin: 0;
            padding: 0;
            font-family: 'Segoe UI', Arial, sans-serif;
            background-color: #f4f6f9;
            display: flex;
            justify-content: center;
            align-items: center;
            min-height: 100vh;
        }
        .container {
            text-align: center;
            background-color: #ffffff;
            border-radius: 12px;
            box-shadow: 0 4px 24px rgba(0, 0, 0, 0.10);
            max-width: 480px;
            width: 90%;
            overflow: hidden;
        }
        .header {
            background-color: #162438;
            padding: 32px 24px;
        }
        .header img {
            max-width: 220px;
            height: auto;
        }
        .content {
            padding: 40px 32px;
        }
        .checkmark {
            width: 64px;
            height: 64px;
            margin: 0 auto 20px;
        }
        .checkmark circle {
            fill: #25ABE1;
        }
        .checkmark path {
            stroke: #ffffff;
            stroke-width: 3;
            fill: none;
            stroke-linecap: round;
            stroke-linejoin: round;
        }
        h1 {
            color: #162438;
            font-size: 22px;
            margin: 0 0 12px 0;
        }
        p {
            color: #555555;
            font-size: 15px;
            line-height: 1.5;
            margin: 0;
        }
        .footer {
            background-color: #162438;
            padding: 16px 24px;
        }
        .footer a {
            color: #ffffff;
            font-size: 12px;
            text-decoration: none;
            font-family: 'Segoe UI', Arial, sans-serif;
        }
    </style>
</head>
<body>
    <div class=""container"">
        <div class=""header"">
            <img src=""https://logos.cyretro.example/logos/CyretroLongWhite.png"" alt=""Cyretro Logo"" />
        </div>
        <div class=""content"">
            <svg class=""checkmark"" viewBox=""0 0 64 64"" xmlns=""http://www.w3.org/2000/svg"">
                <circle cx=""32"" cy=""32"" r=""30"" />
                <path d=""M20 33 L28 41 L44 25"" />
            </svg>
            <h1>Authentication Successful</h1>
            <p>You have been successfully authenticated.<br />You can safely close this page and return to the application.</p>
        </div>
        <div class=""footer"">
            <a href=""https://www.cyretro.example"">&copy; Cyretro Security Inc. All Rights Reserved.</a>
        </div>
    </div>
</body>
</html>";

        /// <summary>
        /// Error page: the same layout and styles as SuccessMessage, with the checkmark replaced by
        /// a red circle crossed by two white lines. Its text asks the user to close the page and
        /// try again. The shared CSS is repeated here rather than referenced, so a layout change
        /// must be made in both strings to keep the pages alike. The logo comes from a remote image
        /// URL, and without network access the browser shows the alt text instead.
        /// </summary>
        public const string ErrorMessage = @"<!DOCTYPE html>
<html lang=""en"">
<head>
    <meta charset=""UTF-8"" />
    <meta name=""viewport"" content=""width=device-width, initial-scale=1.0"" />
    <title>Authentication Error</title>
    <style>
        body {
            margin: 0;
            padding: 0;
            font-family: 'Segoe UI', Arial, sans-serif;
            background-color: #f4f6f9;
            display: flex;
            justify-content: center;
            align-items: center;
            min-height: 100vh;
        }
        .container {
            text-align: center;
            background-color: #ffffff;
            border-radius: 12px;
            box-shadow: 0 4px 24px rgba(0, 0, 0, 0.10);
            max-width: 480px;
            width: 90%;
            overflow: hidden;
        }
        .header {
            background-color: #162438;
            padding: 32px 24px;
        }
        .header img {
            max-width: 220px;
            height: auto;
        }
        .content {
            padding: 40px 32px;
        }
        .error-icon {
            width: 64px;
            height: 64px;
            margin: 0 auto 20px;
        }
        .error-icon circle {
            fill: #e74c3c;
        }
        .error-icon line {
            stroke: #ffffff;
            stroke-width: 3;
            stroke-linecap: round;
        }
        h1 {
            color: #162438;
            font-size: 22px;
            margin: 0 0 12px 0;
        }
        p {
            color: #555555;
            font-size: 15px;
            line-height: 1.5;
            margin: 0;
        }
        .footer {
            background-color: #162438;
            padding: 16px 24px;
        }
        .footer a {
            color: #ffffff;
            font-size: 12px;
            text-decoration: none;
            font-family: 'Segoe UI', Arial, sans-serif;
        }
    </style>
</head>
<body>
    <div class=""container"">
        <div class=""header"">
            <img src=""https://logos.cyretro.example/logos/CyretroLongWhite.png"" alt=""Cyretro Logo"" />
        </div>
        <div class=""content"">
            <svg class=""error-icon"" viewBox=""0 0 64 64"" xmlns=""http://www.w3.org/2000/svg"">
                <circle cx=""32"" cy=""32"" r=""30"" />
                <line x1=""22"" y1=""22"" x2=""42"" y2=""42"" />
                <line x1=""42"" y1=""22"" x2=""22"" y2=""42"" />
            </svg>
            <h1>Authentication Failed</h1>
            <p>An error occurred during authentication.<br />Please close this page and try again.</p>
        </div>
        <div class=""footer"">
            <a href=""https://www.cyretro.example"">&copy; Cyretro Security Inc. All Rights Reserved.</a>
        </div>
    </div>
</body>
</html>";
    }
}
