// Stands in for the ad SDK wrapper's rewarded-video outcome.
public enum VideoResult { Completed, Skipped, Failed }
