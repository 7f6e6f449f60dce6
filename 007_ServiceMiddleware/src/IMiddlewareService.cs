/*
 * Contract for the back-office link. Its events announce start, reboots and product, ad and
 * promotion updates. Its properties report the activation code, authorization, and the last
 * product update and heartbeat times. Its methods refresh products, ads, metadata and weather, and
 * post a collection.
 */
using DataModel;
using System;
using System.Collections.Generic;

namespace Service.Middleware
{
    /// <summary>
    /// The back-office link as the start and the screens use it (see MiddlewareService).
    /// </summary>
    public interface IMiddlewareService
    {
        event EventHandler ServiceStarted;
        event EventHandler Reboot;
        event EventHandler SoftReboot;
        event EventHandler ProductUpdate;
        event EventHandler AdvertisementUpdate;
        event EventHandler PromotionUpdate;

        string ActivationCode { get; }
        bool Unauthorized { get; }
        DateTime LastProductUpdate { get; }
        DateTime LastHeartbeat { get; }

        void Start();
        List<Product> UpdateProducts();
        void UpdateAdvertisements();
        bool UpdateMetadata();
        WeatherDTO UpdateWeather();
        void PostCollection();
    }
}
