/*
 * Supplies the current time plus helpers that take nullable DateTimeOffsets: conversion to local
 * time, today and yesterday checks, and date and time labels, one of them for accessibility.
 * GetDateTimeLabel's showCurrentDateText defaults to true.
 */
namespace Galrivan.ObbeZo.App.Implementation.Services;

public interface ITimeService
{
    DateTimeOffset Now { get; }

    DateTimeOffset? ToLocalTime(DateTimeOffset? dateTimeOffset);

    bool IsToday(DateTimeOffset? dateTimeOffset);

    bool IsYesterday(DateTimeOffset? dateTimeOffset);

    string GetDateTimeLabel(DateTimeOffset? dateTimeOffset, string format, bool showCurrentDateText = true);

    string GetTimeLabel(DateTimeOffset? dateTimeOffset);

    string GetTimeLabelForAccessibility(DateTimeOffset? dateTimeOffset);
}
