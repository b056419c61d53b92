/*
 * Holds one onboarding step's title, subtitle, optional and premium flags and progress status; the
 * status is NotStarted unless the constructor is given another value.
 */
using System.Diagnostics.CodeAnalysis;
using SSHManWeb.Shared.Models;

namespace SSHManWeb.Shared.Models
{
    public class OnboardingStep
    {
        public OnboardingStep(string title, string subtitle, bool isOptional, bool isPremium, OnboardingStepStatus status = OnboardingStepStatus.NotStarted)
        {
            Title = title;
            Subtitle = subtitle;
            IsOptional = isOptional;
            IsPremium = isPremium;
            Status = status;
        }

        public string Title { get; set; }
        public string Subtitle { get; set; }
        public bool IsOptional { get; set; }
        public bool IsPremium { get; set; }
        public OnboardingStepStatus Status { get; set; }
    }
}
