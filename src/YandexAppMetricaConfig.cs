/*
 * Declares a void delegate type whose single parameter is the config class.
 */
using YMMJSONUtils;

public delegate void ConfigUpdateHandler(YandexAppMetricaConfig config);
