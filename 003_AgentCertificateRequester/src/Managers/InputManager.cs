/*
 * Defines the command line and captures its values. ParseInput builds a root command with five
 * string options and binds them to a handler that copies each parsed value into the public
 * properties, then runs the parser over the arguments. Callers should read the properties only
 * after ParseInput has returned zero. When the handler does not run, for example when help is
 * printed, the properties stay null.
 */
using System;
using System.CommandLine;
using System.CommandLine.Binding;
using System.Threading.Tasks;

namespace AgentCertificateRequester.Managers
{
    class InputManager
    {
        /// <summary>
        /// Set only by GetInputs, which runs inside the command handler.
        /// </summary>
        public string _template { get; set; }
        public string _caName { get; set; }
        public string _cryptoProvider { get; set; }
        public string _appInsights { get; set; }
        public string _userName { get; set; }


        /// <summary>
        /// Returns the parser's exit code: zero after the handler ran or after help output, and
        /// nonzero when parsing fails, such as a missing --ca, --template or --userName.
        /// </summary>
        public async Task<int> ParseInput(string[] args)
        {
            var caOption = CreateCAOption();
            var cryptoOption = CreateCryptoOption();
            var templateOption = CreateTemplateOption();
            var userOption = CreateUserOption();
            var appInsights = CreateAppInsigtsOption();

            RootCommand rootCommand = new RootCommand("")
            {
                caOption
            };

            rootCommand.Description = "Agent Certificate allows you to request a certificate for your EZCA Agent.";

            rootCommand.AddOption(cryptoOption);
            rootCommand.AddOption(templateOption);
            rootCommand.AddOption(appInsights);
            rootCommand.AddOption(userOption);

            // The lambda receives values in the order the options are listed after it; GetInputs
            // takes template before cryptoProvider, so the call below swaps them by position on
            // purpose.
            rootCommand.SetHandler((ca, cryptoProvider, template, appInsightsKey, userName) =>
            {
                GetInputs(ca, template, cryptoProvider, appInsightsKey, userName);
            }, caOption, cryptoOption, templateOption, appInsights, userOption);

            return await rootCommand.InvokeAsync(args);
        }

        private void GetInputs(string ca, string template, string cryptoProvider, string appInsightsKey, string userName)
        {
            _caName = ca;
            _template = template;
            _cryptoProvider = cryptoProvider;
            _appInsights = appInsightsKey;
            _userName = userName;

        }

        private Option<string> CreateCAOption()
        {
            var caOption = new Option<string>(
                               aliases: new[] { "--ca", "-ca" },
                      description: "CA Name");
            // Required: when --ca is absent the parser reports an error and the handler never
            // runs.
            caOption.IsRequired = true;


            return caOption;
        }

        private Option<string> CreateUserOption()
        {
            var userOption = new Option<string>(
                              aliases: new[] { "--userName", "-u" },
                     description: "The gMSA or service account userName");
            userOption.IsRequired = true;


            return userOption;
        }
        private Option<string> CreateCryptoOption()
        {
            // When -c is omitted this default name is used, so _cryptoProvider holds a value
            // whenever the handler ran.
            var cryptoOption = new Option<string>(
                               aliases: new[] { "--cryptoProvider", "-c" },
                      getDefaultValue: () => "Microsoft Enhanced Cryptographic Provider v1.0",
                      description: "Cryptographic provider to create the certificate. Default value: Microsoft Enhanced Cryptographic Provider v1.0");
            cryptoOption.IsRequired = false;

            return cryptoOption;
        }

        private Option<string> CreateTemplateOption()
        {
            var templateOption = new Option<string>(
                               aliases: new[] { "--template", "-t" },
                      description: "Template name for the agent certificate");
            templateOption.IsRequired = true;

            return templateOption;
        }

        private Option<string> CreateAppInsigtsOption()
        {
            // Defaults to an empty string, which CreateLogger treats as no Application Insights
            // logging.
            var appsInsightsKeyOption = new Option<string>(
                                      aliases: new[] { "--appInsightsKey", "-ai" },
                                     getDefaultValue: () => "",
                                     description: "Application Insights Key");
            appsInsightsKeyOption.IsRequired = false;


            return appsInsightsKeyOption;
        }
    }
}
