#!/usr/bin/env bash
# RabbitMQ for the message broker tests (093, 096 and VALVOZA): guest/guest on 127.0.0.1:5672.
if ! command -v rabbitmq-server >/dev/null; then
  apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq rabbitmq-server >/dev/null
fi
rabbitmqctl -q status >/dev/null 2>&1 || service rabbitmq-server start
rabbitmqctl -q await_startup
