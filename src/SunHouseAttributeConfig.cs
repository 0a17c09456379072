/*
 * Registers AttributeMediator as the mediator for AttributeView, on top of the base configuration.
 */
using Design;
using strange.extensions.context.impl;
using UnityEngine;

public class SunHouseAttributeConfig : BaseConfig
{
  public SunHouseAttributeConfig()
    : base()
  {

  }
  public override void Configure()
  {
    base.Configure();

    mediatorMap.Map<AttributeView>().ToMediator<AttributeMediator>();
  }
}
